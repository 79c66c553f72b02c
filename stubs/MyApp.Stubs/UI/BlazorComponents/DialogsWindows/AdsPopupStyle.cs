// Stand-in helper of the ERP's popups (MyApp.BlazorComponents.DialogsWindows, not available here): the inline styles of a modal overlay.
namespace MyApp.BlazorComponents.DialogsWindows
{
  internal static class AdsPopupStyle
  {
    public const string Backdrop = "position:fixed;inset:0;z-index:1050;display:flex;align-items:center;justify-content:center;background:rgba(0,0,0,.3)";
    public const string Dialog = "background:#fff;border-radius:.3rem;padding:1rem;min-width:20rem;max-width:800px;max-height:90vh;overflow:auto";
  }
}
