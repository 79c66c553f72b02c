/*
 * Drives an article edit form in a Blazor server UI. It holds the model being edited, the
 * combo-box lists and a set of UI flags that the view binds to, and it routes loading, saving,
 * deleting and closing through the injected facade. InitFormAsync must run first: it records the
 * form action (Alta, Modificar or Clonar), loads the combo lists, asks the facade for the matching
 * model and subscribes to its PropertyChanged event so any edit marks the form dirty. A null model
 * sends the user back to the articles list. Inside this class, flag changes go through SetUIFlags,
 * and save or delete responses are turned into Result<int> values shown as toasts.
 */
using MediatR;
using MyApp.Common;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.ComponentModel;
using System.Linq;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Articles.StdFormPlugin.Facades;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Application.Features.ParametreFeatures.Projections;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    /// <summary>
    /// One instance serves one form. Dispose detaches the PropertyChanged handler from whichever
    /// EditModel is current at that moment.
    /// </summary>
    public class ArticleFormController : IArticleFormController, IBaseFormController<ArticleModel, ArticleRootModel>, IGuardarFormController, IEliminarFormController, IDisposable
    {
        /// <summary>
        /// The constructor sets the injected services below and throws if any of them is null.
        /// </summary>
        private IAdsToastService _toastService { get; set; }
        private IArticleFormFacade _facade { get; set; }
        private IStringLocalizer<ArticlesTranslation> _trad { get; set; }
        private NavigationManager _navigationManager { get; set; }

        /// <summary>
        /// The combo data sources stay null until InitFormAsync fills them. Each one is fetched
        /// again from the facade when its dropdown opens.
        /// </summary>
        public List<UnitatArticleMinimalRes> UnitatsArticleDataSource { get; private set; }
        public List<FamiliaMinimalRes> FamiliesDataSource { get; private set; }
        public List<TipusIvaMinimalRes> TipusIvasDataSource { get; private set; }
        public IEnumerable<ProveidorMinimalRes> ProveidorsDataSource { get; private set; }
        public List<TipusArticleMinimalRes> TipusArticlesDataSource { get; private set; }
        public List<SNTypeWrapper> SNsDataSource { get; private set; }
        public List<TipusSerialTypeWrapper> TipusSerialsDataSource { get; private set; }
        public List<TipusEscandallTypeWrapper> TipusEscandallsDataSource { get; private set; }
        public List<DisponibilitatTypeWrapper> DisponibilitatsDataSource { get; private set; }

        public event Action OnFormStateChanged;

        /// <summary>
        /// Set only by InitFormAsync. It picks the init path, makes the code field read-only and
        /// shows dependent tabs for Modificar, and decides whether a save creates a record or
        /// updates one.
        /// </summary>
        private FormAction _formAction { get; set; }
        private ParametreMinimalRes _paramModulSII { get; set; } = null;

        /// <summary>
        /// Set to true at the start of InitFormAsync and back to false once a model is loaded or
        /// the form closes.
        /// </summary>
        public bool IsLoadingForm { get; set; } = false;
        public int ActiveTabIndex { get; set; } = 0;
        public bool ExpandGroups { get; set; } = false;
        public ArticleModel EditModel { get; set; }
        public ArticleRootModel RootModel { get; set; }

        public bool MostrarSortirPopupVisible { get; set; } = false;

        public EventCallback OnFormIsClosing { get; set; }
        public bool IsValidationFlyoutButtonVisible { get; set; } = false;
        public bool IsValidationFlyoutOpen { get; set; } = false;
        /// <summary>
        /// Set to true by the PropertyChanged handler and to false after a successful save. It
        /// gates GetCanSave, HandleValidSubmitAsync and the close confirmation.
        /// </summary>
        public bool IsDirty { get; set; } = false;
        /// <summary>
        /// Turned on after loading an existing record or after a successful save. Any property
        /// change turns it off again.
        /// </summary>
        public bool IsEliminarModelButtonEnabled { get; set; } = false;
        public bool MostrarEliminarModelPopupVisible { get; set; } = false;

        private bool _disposed = false;

        public ArticleFormController(
            IAdsToastService toastService,
            IArticleFormFacade facade,
            IStringLocalizer<ArticlesTranslation> trad,
            NavigationManager navigationManager)
        {
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not injected");
            _facade = facade ?? throw new ArgumentNullException("Facade not injected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
            _navigationManager = navigationManager ?? throw new ArgumentNullException("NavigationManager not ijected");
            // Starts as an empty model so members that read EditModel have an instance before
            // InitFormAsync replaces it. RefreshRootModel and OnSelectedFamiliaEventHandlerAsync
            // dereference it without a null check.
            EditModel = new ArticleModel();
        }

        /// <summary>
        /// Overwrites all eight flags at once from positional bools, so argument order matters.
        /// Callers pass the current value for flags they leave alone. For example,
        /// CanviarEstatGroups passes !ExpandGroups in the fifth slot and the current values
        /// everywhere else.
        /// </summary>
        private void SetUIFlags(
            bool mostrarSortirPopupVisible,
            bool mostrarEliminarModelPopupVisible,
            bool isEliminarModelButtonEnabled,
            bool isDirty,
            bool expandGroups,
            bool isLoadingForm,
            bool isValidationFlyoutOpen,
            bool isValidationFlyoutButtonVisible)
        {
            MostrarSortirPopupVisible = mostrarSortirPopupVisible;
            MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
            IsEliminarModelButtonEnabled = isEliminarModelButtonEnabled;
            IsDirty = isDirty;
            ExpandGroups = expandGroups;
            IsLoadingForm = isLoadingForm;
            IsValidationFlyoutOpen = isValidationFlyoutOpen;
            IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
        }

        /// <summary>
        /// The article code can be edited only when creating a record (Alta or Clonar), not when
        /// modifying one.
        /// </summary>
        public bool GetIsCodiReadOnly() => _formAction == FormAction.Modificar;

        public bool GetIsFormReadOnly() => false;

        public bool GetCanSave() => IsDirty;

        public bool GetDependentTabsVisible() => _formAction == FormAction.Modificar;

        public bool GetTancarPopupVisible() => MostrarSortirPopupVisible;

        /// <summary>
        /// If CodiArticle is "A1" and NomArticle is "Chair", this yields the translated "Article"
        /// text followed by ": A1 - Chair". A null EditModel leaves both parts empty.
        /// </summary>
        public string SetejaToolbarTitle() => $"{BuscarTrad("Article")}: {EditModel?.CodiArticle} - {EditModel?.NomArticle}";

        public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
        {
            return await _facade.ValidaRegistreExisteixPerSessioAsync(id);
        }

        /// <summary>
        /// Also called again after a successful Alta, so it can run on an instance that already
        /// holds lists and a model.
        /// </summary>
        public async Task InitFormAsync(FormAction formAction, Guid id)
        {
            _formAction = formAction;

            // Expands the groups and marks the form as loading before any awaits. The other flags
            // keep their current values.
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, true, true, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

            // Lists are fetched one after another, each awaited before the next starts, and all of
            // them before the model.
            UnitatsArticleDataSource = await _facade.UnitatArticleCmbDataAsync();
            FamiliesDataSource = await _facade.FamiliaCmbDataAsync();
            TipusIvasDataSource = await _facade.TipusIvaCmbDataAsync();
            ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
            TipusArticlesDataSource = await _facade.TipusArticleCmbDataAsync();
            SNsDataSource = await _facade.SNCmbDataAsync();
            TipusSerialsDataSource = await _facade.TipusSerialCmbDataAsync();
            TipusEscandallsDataSource = await _facade.TipusEscandallCmbDataAsync();
            DisponibilitatsDataSource = await _facade.DisponibilitatCmbDataAsync();

            // Stays null if the action matches none of the three branches or the facade returns no
            // model.
            ArticleModel model = null;

            if (_formAction == FormAction.Alta)
                model = await InitAltaModelAsync();

            if (_formAction == FormAction.Modificar)
                model = await InitModificarModelAsync(id);

            if (_formAction == FormAction.Clonar)
                model = await InitClonarModelAsync(id);

            if (model is not null)
            {
                EditModel = model;
                // RootModel depends on EditModel's keys, so it must be rebuilt right after
                // EditModel changes.
                RefreshRootModel();

                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            }
            else
            {
                // CloseFormAsync also clears IsLoadingForm while it navigates away.
                await CloseFormAsync();
            }
        }

        /// <summary>
        /// A new record does not enable the delete button.
        /// </summary>
        private async Task<ArticleModel> InitAltaModelAsync()
        {
            var model = await _facade.InitAltaModelAsync();

            if (model is not null)
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;

            return model;
        }

        private async Task<ArticleModel> InitModificarModelAsync(Guid id)
        {
            var model = await _facade.InitModificarModelAsync(id);

            if (model is not null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
                // Only an existing record enables delete at load time.
                CanEliminarModel();
            }

            return model;
        }

        private void CanEliminarModel()
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, true, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
        }

        private async Task<ArticleModel> InitClonarModelAsync(Guid id)
        {
            var model = await _facade.InitClonarModelAsync(id);

            if (model is not null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }

            return model;
        }

        /// <summary>
        /// Any property change on the subscribed model marks the form dirty and disables delete. A
        /// successful save in HandleValidSubmitAsync re-enables delete and clears IsDirty.
        /// </summary>
        private async void OnViewModelPropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, false, true, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
        }

        /// <summary>
        /// Builds the key request from the company code and article code of the current EditModel.
        /// </summary>
        private void RefreshRootModel()
        {
            RootModel = new ArticleRootModel
            {
                PkeysDto = new ArticlePkeysReq
                {
                    CodiEmpresa = EditModel.CodiEmpresa,
                    CodiArticle = EditModel.CodiArticle
                }
            };
        }

        /// <summary>
        /// On success, navigates to the new record's form URL and re-runs InitFormAsync as
        /// Modificar. That reloads the lists and the model and switches _formAction, so later saves
        /// update the record instead of creating another. Results carry 1 for success or 0 for
        /// failure, plus the first response message or null when there are none.
        /// </summary>
        private async Task<Result<int>> AltaNouModelHandlerAsync()
        {
            var response = await _facade.AltaModelAsync(EditModel);

            if (!response.Succeeded)
                return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());

            // The false argument is forceLoad, so the address changes without a full page reload.
            _navigationManager.NavigateTo($"/article_form/{response.Data.Id}", false);
            await InitFormAsync(FormAction.Modificar, response.Data.Id);

            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        private async Task<Result<int>> ModificarModelHandlerAsync()
        {
            var response = await _facade.ModificarModelAsync(EditModel);

            if (!response.Succeeded)
                return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());

            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        /// <summary>
        /// Reloads the stored record after a modify so EditModel reflects what was saved. A null
        /// reply keeps the current model. The handler is subscribed on the new instance so edits
        /// still mark the form dirty.
        /// </summary>
        private async Task RefreshModelModificatAsync(Guid id)
        {
            var model = await _facade.InitModificarModelAsync(id);

            if (model is not null)
            {
                EditModel = model;
                EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
        }

        /// <summary>
        /// The outcome is mapped the same way as the save paths: 1 with the first message on
        /// success, 0 on failure.
        /// </summary>
        private async Task<Result<int>> EliminarModelHandlerAsync()
        {
            var response = await _facade.EliminarModelAsync(EditModel);

            if (!response.Succeeded)
                return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());

            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        /// <summary>
        /// ResultToastModel derives the message text and toast level from the result.
        /// </summary>
        private void DisplayToast(Result<int> result)
        {
            var toast = new ResultToastModel(result);
            _toastService.ShowToast(toast.ResultDescription, toast.AdsToastLevel);
        }

        /// <summary>
        /// reloadSettings=true is passed to the articles list page as a query value.
        /// </summary>
        private async Task CloseFormAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            _navigationManager.NavigateTo($"/articles?reloadSettings=true", false);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Looks up the key in the localizer for ArticlesTranslation.
        /// </summary>
        public string BuscarTrad(string trad) => _trad[trad];

        /// <summary>
        /// Toggles only ExpandGroups.
        /// </summary>
        public void CanviarEstatGroups() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, !ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

        /// <summary>
        /// Toggles only the validation flyout. TancarValidationFlyout below forces it closed
        /// instead.
        /// </summary>
        public void CanviarEstatValidationFlyout() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, !IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

        public void TancarValidationFlyout() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, false, IsValidationFlyoutButtonVisible);

        /// <summary>
        /// Does nothing when there are no unsaved changes. Otherwise it first closes the validation
        /// flyout and hides its button.
        /// </summary>
        public async Task HandleValidSubmitAsync()
        {
            if (!IsDirty)
                return;

            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, false, false);

            Result<int> dbResult = new Result<int>();

            // Clonar saves as a new record, just like Alta.
            if ((_formAction == FormAction.Alta) || (_formAction == FormAction.Clonar))
            {
                dbResult = await AltaNouModelHandlerAsync();
            }
            else
            {
                dbResult = await ModificarModelHandlerAsync();
                // Only a successful modify reloads the model and rebuilds RootModel. A failure
                // keeps the user's edits in place.
                if (dbResult.Succeeded)
                {
                    await RefreshModelModificatAsync(EditModel.Id);
                    RefreshRootModel();
                }
            }

            // The toast is shown for both success and failure.
            DisplayToast(dbResult);

            if (dbResult.Succeeded)
            {
                // On success, delete is enabled and IsDirty is cleared. On failure, the flags stay
                // as they were so the user can correct the data and submit again.
                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, true, false, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            }
        }

        /// <summary>
        /// Shows a failure toast with code -1 and a translated message, expands the groups and
        /// reveals the validation flyout button.
        /// </summary>
        public async Task HandleInvalidSubmitAsync()
        {
            var result = await Result<int>.FailAsync(-1, _trad["Registre invàlid, revisa els camps!"]);
            DisplayToast(result);
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, true, IsLoadingForm, IsValidationFlyoutOpen, true);
        }

        /// <summary>
        /// Only opens the delete confirmation popup. The deletion itself happens in
        /// OnAcceptEliminarModelAsync.
        /// </summary>
        public async Task EliminarModelAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, true, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }

        /// <summary>
        /// On success, hides the popup and returns to the list. On failure, the toast appears and
        /// the popup flag is left unchanged.
        /// </summary>
        public async Task OnAcceptEliminarModelAsync()
        {
            var result = await EliminarModelHandlerAsync();
            DisplayToast(result);

            if (result.Succeeded)
            {
                SetUIFlags(MostrarSortirPopupVisible, false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
                await CloseFormAsync();
            }
        }

        public async Task OnRejectEliminarModelAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }

        /// <summary>
        /// A dirty form asks for confirmation first. A clean one closes right away.
        /// </summary>
        public async Task TancarFormAsync()
        {
            if (IsDirty)
            {
                SetUIFlags(true, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
                await Task.CompletedTask;
            }
            else
            {
                await CloseFormAsync();
            }
        }

        /// <summary>
        /// Confirming the close navigates away without saving, so pending edits are dropped.
        /// </summary>
        public async Task OnAcceptTancarAsync()
        {
            await CloseFormAsync();
        }

        /// <summary>
        /// Hides the close popup and keeps the form and its edits as they are.
        /// </summary>
        public async Task OnRejectTancarAsync()
        {
            SetUIFlags(false, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Fills the purchase and sales accounts from the selected family's account codes, one
        /// facade lookup each. A null family leaves both accounts unchanged.
        /// </summary>
        public async Task OnSelectedFamiliaEventHandlerAsync(FamiliaMinimalRes familia)
        {
            await Task.CompletedTask;

            if (familia is not null)
            {
                EditModel.CompteComptableCompra = await _facade.GetCompteCmbDataAsync(familia.CodiCompteCompra);
                EditModel.CompteComptableVenta = await _facade.GetCompteCmbDataAsync(familia.CodiCompteVenta);
            }
        }

        /// <summary>
        /// Reloads the list only when the dropdown opens (value is true). Closing it does nothing.
        /// </summary>
        public async Task OnDropDownUnitatArticleVisibleChangedAsync(bool value)
        {
            if (value)
            {
                UnitatsArticleDataSource = await _facade.UnitatArticleCmbDataAsync();
            }
        }

        public async Task OnDropDownFamiliaVisibleChangedAsync(bool value)
        {
            if (value)
            {
                FamiliesDataSource = await _facade.FamiliaCmbDataAsync();
            }
        }

        public async Task OnDropDownTipusIvaVisibleChangedAsync(bool value)
        {
            if (value)
            {
                TipusIvasDataSource = await _facade.TipusIvaCmbDataAsync();
            }
        }

        public async Task OnDropDownProveidorVisibleChangedAsync(bool value)
        {
            if (value)
            {
                ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
            }
        }

        /// <summary>
        /// Unlike the other dropdown handlers, the account lists are returned to the caller rather
        /// than stored on the controller.
        /// </summary>
        public async Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteCompraVisibleChangedAsync()
        {
            return await _facade.ComptesCompraCmbDataAsync();
        }

        public async Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVentaVisibleChangedAsync()
        {
            return await _facade.ComptesVentaCmbDataAsync();
        }

        public async Task OnDropDownTipusArticleVisibleChangedAsync(bool value)
        {
            if (value)
            {
                TipusArticlesDataSource = await _facade.TipusArticleCmbDataAsync();
            }
        }

        /// <summary>
        /// The remaining handlers follow the same pattern: reload only when value is true.
        /// </summary>
        public async Task OnDropDownSNChangedAsync(bool value)
        {
            if (value)
            {
                SNsDataSource = await _facade.SNCmbDataAsync();
            }
        }

        public async Task OnDropDownTipusSerialChangedAsync(bool value)
        {
            if (value)
            {
                TipusSerialsDataSource = await _facade.TipusSerialCmbDataAsync();
            }
        }

        public async Task OnDropDownTipusEscandallChangedAsync(bool value)
        {
            if (value)
            {
                TipusEscandallsDataSource = await _facade.TipusEscandallCmbDataAsync();
            }
        }

        public async Task OnDropDownDisponibilitatChangedAsync(bool value)
        {
            if (value)
            {
                DisponibilitatsDataSource = await _facade.DisponibilitatCmbDataAsync();
            }
        }

        #region IDisposable Support
        /// <summary>
        /// The finalizer path passes false, which skips unsubscribing and only marks the instance
        /// as disposed.
        /// </summary>
        ~ArticleFormController() => Dispose(false);
        /// <summary>
        /// _disposed makes repeated calls a no-op. Only the first explicit Dispose removes the
        /// handler from the current EditModel.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Undo suscriptions.
                    if (EditModel is not null)
                    {
                        EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Disposes explicitly and then suppresses the finalizer, since cleanup has already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
