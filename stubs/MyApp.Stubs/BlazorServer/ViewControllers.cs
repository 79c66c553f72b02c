// Stand-in for the ERP framework's view-controller contracts (MyApp.BlazorServer.Abstractions, MyApp.BlazorComponents.Features.Grid; not available here).
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using MyApp.Common.Enums;

namespace MyApp.BlazorServer.Abstractions.ViewControllers
{
  public interface IBaseFormController<TModel, TRootModel>
  {
    event Action OnFormStateChanged;
    TModel EditModel { get; set; }
    TRootModel RootModel { get; set; }
    int ActiveTabIndex { get; set; }
    bool IsLoadingForm { get; set; }
    string BuscarTrad(string trad);
    void CanviarEstatGroups();
    bool GetIsFormReadOnly();
    bool GetTancarPopupVisible();
    Task TancarFormAsync();
    Task OnAcceptTancarAsync();
    Task OnRejectTancarAsync();
  }

  public interface IGuardarFormController
  {
    bool IsValidationFlyoutButtonVisible { get; set; }
    bool IsValidationFlyoutOpen { get; set; }
    bool GetCanSave();
    Task HandleValidSubmitAsync();
    Task HandleInvalidSubmitAsync();
    void CanviarEstatValidationFlyout();
    void TancarValidationFlyout();
  }

  public interface IEliminarFormController
  {
    bool IsEliminarModelButtonEnabled { get; set; }
    bool MostrarEliminarModelPopupVisible { get; set; }
    Task EliminarModelAsync();
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
  }

  public interface IPopupController
  {
    bool GetPopupVisible();
    Task PopupClosingAsync(PopupClosingEventArgs args);
  }

  public interface IBaseGridController
  {
    event Action OnStateChanged;
    EntityInstantFeedbackSource DataSource { get; set; }
    IReadOnlyList<string> KeyFieldNames { get; set; }
    IGrid GridRef { get; set; }
    bool IsLoadingGrid { get; set; }
    string BuscarTrad(string trad);
    Task InitGridAsync();
  }

  public interface IModificarGridController
  {
    bool CanModificarRecord();
    Task ModificarModelAsync(object model);
  }
}

namespace MyApp.BlazorComponents.Features.Grid.Controllers
{
  public interface IAltaGridController
  {
    bool CanAltaRecord();
    Task AltaModelAsync();
  }

  public interface IEliminarGridController
  {
    bool MostrarEliminarModelPopupVisible { get; set; }
    bool CanEliminarRecord();
    Task EliminarModelAsync(object model);
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
  }

  public interface IClonarGridController
  {
    bool CanClonarRecord();
    Task ClonarModelAsync(object model);
  }

  public interface IShowPopupFormController
  {
    bool ShowPopupForm { get; set; }
    FormAction PopupFormAction { get; set; }
    Task PopupFormIsClosedAsync();
  }
}
