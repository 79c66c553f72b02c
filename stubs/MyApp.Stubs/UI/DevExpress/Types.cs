// Stand-in for DevExpress Blazor's enums, event args and grid interface (DevExpress is not available here): the members the plug-in uses.
namespace DevExpress.Blazor
{
  /// <summary>
  /// Only four values here; DevExpress' ButtonRenderStyle also has others such as Info, Warning and
  /// Link.
  /// </summary>
  public enum ButtonRenderStyle { Primary, Secondary, Success, Danger }
  public enum ToolbarItemAlignment { Default, Left, Right }
  public enum ToolbarItemRenderStyleMode { Plain, Contained, Outline }
  public enum CaptionPosition { Horizontal, Vertical }
  public enum TabsRenderMode { AllTabs, OnDemand }
  public enum GridColumnSortOrder { None, Ascending, Descending }
  public enum Orientation { Horizontal, Vertical }
  public enum MemoResizeMode { Disabled, Vertical }

  public class ToolbarItemClickEventArgs : EventArgs
  {
    public string ItemName { get; init; }
  }

  /// <summary>Raised before a popup closes; set Cancel to keep it open.</summary>
  public class PopupClosingEventArgs : EventArgs
  {
    public bool Cancel { get; set; }
  }

  public class GridCommandColumnHeaderTemplateContext { }

  public class GridCommandColumnCellDisplayTemplateContext
  {
    public object DataItem { get; init; }
    public int VisibleIndex { get; init; }
  }

  /// <summary>What the grid controllers call on the grid they hold (@ref).</summary>
  public interface IGrid
  {
    IReadOnlyList<string> KeyFieldNames { get; }
    object GetDataItemValue(object dataItem, string fieldName);
  }

  /// <summary>A list editor that DxListEditorColumn children register with.</summary>
  internal interface IListEditorColumnHost
  {
    void AddColumn(DxListEditorColumn column);
    void RemoveColumn(DxListEditorColumn column);
  }
}

namespace DevExpress.Data.Linq
{
  using System.Collections;

  public class GetQueryableEventArgs : EventArgs
  {
    public string KeyExpression { get; set; }
    public IQueryable QueryableSource { get; set; }
  }

  /// <summary>
  /// Stand-in for DevExpress' instant-feedback source: asks its callback once, on first use, for the
  /// queryable and key, and enumerates the queryable's rows; once disposed it lets go of them and lists none.
  /// </summary>
  public class EntityInstantFeedbackSource : IEnumerable, IDisposable
  {
    private readonly Action<GetQueryableEventArgs> _getQueryable;
    private GetQueryableEventArgs _args;

    public EntityInstantFeedbackSource(Action<GetQueryableEventArgs> getQueryable) => _getQueryable = getQueryable;

    private GetQueryableEventArgs Args
    {
      get
      {
        if (_args == null) { var args = new GetQueryableEventArgs(); _getQueryable?.Invoke(args); _args = args; }
        return _args;
      }
    }

    public string KeyExpression => Args.KeyExpression;
    public IQueryable QueryableSource => Args.QueryableSource;

    public IEnumerator GetEnumerator() => (QueryableSource ?? Enumerable.Empty<object>().AsQueryable()).GetEnumerator();

    /// <summary>Lets go of the queryable: from now on the source holds empty args and asks its callback no more.</summary>
    public void Dispose() => _args = new GetQueryableEventArgs();
  }
}
