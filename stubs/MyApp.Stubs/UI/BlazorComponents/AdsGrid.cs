// Stand-in for the ERP's AdsGrid (a DevExpress DxGrid wrapper, not available here): the DxGrid stand-in as it is.
namespace MyApp.BlazorComponents
{
  public class AdsGrid : DevExpress.Blazor.DxGrid { }
}
