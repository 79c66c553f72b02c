// Stand-in for DevExpress Blazor's DxListEditorColumn (DevExpress is not available here): renders nothing, registers its field with the enclosing list editor (combo box).
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
  public class DxListEditorColumn : ComponentBase, IDisposable
  {
    [CascadingParameter] internal IListEditorColumnHost Host { get; set; }
    [Parameter] public string FieldName { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public string Width { get; set; }

    protected override void OnInitialized() => Host?.AddColumn(this);
    public void Dispose() => Host?.RemoveColumn(this);
  }
}
