// Stand-in for DevExpress Blazor's grid columns (DevExpress is not available here): they register with the enclosing DxGrid, which draws their headers and cells.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
  public abstract class DxGridColumn : ComponentBase, IDisposable
  {
    [CascadingParameter] internal DxGrid Grid { get; set; }
    [Parameter] public string Width { get; set; }

    internal abstract RenderFragment HeaderContent { get; }
    internal abstract RenderFragment CellContent(object dataItem, int visibleIndex);

    protected override void OnInitialized() => Grid?.AddColumn(this);
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder) { }
    public void Dispose() => Grid?.RemoveColumn(this);
  }

  public class DxGridDataColumn : DxGridColumn
  {
    [Parameter] public string FieldName { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public int SortIndex { get; set; } = -1;
    [Parameter] public GridColumnSortOrder SortOrder { get; set; }
    [Parameter] public bool FilterRowEditorVisible { get; set; } = true;

    /// <summary>
    /// Without a Caption this shows the bare FieldName, unlike DevExpress, which builds a spaced
    /// caption from it.
    /// </summary>
    internal override RenderFragment HeaderContent => b => b.AddContent(0, Caption ?? FieldName);
    internal override RenderFragment CellContent(object dataItem, int visibleIndex) =>
      b => b.AddContent(0, string.IsNullOrEmpty(FieldName) ? null : Grid?.GetDataItemValue(dataItem, FieldName)?.ToString());
  }

  public class DxGridCommandColumn : DxGridColumn
  {
    [Parameter] public bool NewButtonVisible { get; set; } = true;
    [Parameter] public RenderFragment<GridCommandColumnHeaderTemplateContext> HeaderTemplate { get; set; }
    [Parameter] public RenderFragment<GridCommandColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }

    /// <summary>
    /// Without templates this renders nothing and ignores NewButtonVisible, unlike DevExpress's
    /// default New, Edit and Delete buttons.
    /// </summary>
    internal override RenderFragment HeaderContent => HeaderTemplate?.Invoke(new GridCommandColumnHeaderTemplateContext());
    internal override RenderFragment CellContent(object dataItem, int visibleIndex) =>
      CellDisplayTemplate?.Invoke(new GridCommandColumnCellDisplayTemplateContext { DataItem = dataItem, VisibleIndex = visibleIndex });
  }
}
