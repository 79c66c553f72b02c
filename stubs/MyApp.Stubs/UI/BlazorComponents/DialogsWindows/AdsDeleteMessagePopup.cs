// Stand-in for the ERP's AdsDeleteMessagePopup (not available here): the message popup with a danger-styled primary button.
namespace MyApp.BlazorComponents.DialogsWindows
{
  public class AdsDeleteMessagePopup : AdsMessagePopup
  {
    protected override string PopupCssClass => "ads-delete-message-popup";
    protected override string PrimaryButtonCssClass => "btn-danger";
  }
}
