/*
 * Drives a popup edit form for one article-language record. InitFormAsync loads the record through
 * the facade in modify mode and attaches a property-change handler that marks the form dirty;
 * HandleValidSubmitAsync saves through the facade, reloads the record and reports the outcome as a
 * toast. All view state lives in public flags that the Blazor view reads, and each change goes
 * through SetUIFlags, which rewrites the whole set at once. Closing goes through TancarFormAsync,
 * which asks for confirmation while there are unsaved changes, and ends in CloseFormAsync, which
 * hides the popup and calls the owner's OnFormIsClosing callback.
 */
using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdFormPlugin.Facades;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.BlazorServer.Abstractions.ViewControllers;


namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public class ArticleIdiomaFormController : IArticleIdiomaFormController
    {
        #region Private members

        private IAdsToastService _toastService { get; set; }
        private IArticleIdiomaFormFacade _facade { get; set; }
        private IStringLocalizer<ArticlesTranslation> _trad { get; set; }

        #endregion

        #region Public members and callbacks

        public event Action? OnFormStateChanged;

        #region Private fields
        /// <summary>
        /// Set by InitFormAsync; saving and the dependent tabs happen only when it is
        /// FormAction.Modificar.
        /// </summary>
        private FormAction _formAction { get; set; }
        /// <summary>
        /// Backs GetPopupVisible; InitFormAsync sets it to true and CloseFormAsync sets it to
        /// false.
        /// </summary>
        private bool _showPopupForm { get; set; } = false;

        #endregion

        #region Public pròpietats (amb backing field)

        public bool IsLoadingForm { get; set; } = false;
        public int ActiveTabIndex { get; set; } = 0;
        public bool ExpandGroups { get; set; } = false;
        /// <summary>
        /// Replaced by the facade's loaded model in InitFormAsync and again after each successful
        /// save; the view edits whichever instance is current.
        /// </summary>
        public ArticleIdiomaModel EditModel { get; set; } = new ArticleIdiomaModel();
        public ArticleRootModel RootModel { get; set; } = default!;
        /// <summary>
        /// True while the discard-changes confirmation is shown; TancarFormAsync sets it when the
        /// form is dirty, and OnRejectTancarAsync and InitFormAsync clear it.
        /// </summary>
        public bool MostrarSortirPopupVisible { get; set; } = false;
        public EventCallback OnFormIsClosing { get; set; }        
        public bool IsValidationFlyoutButtonVisible { get; set; }
        public bool IsValidationFlyoutOpen { get; set; } = false;
        /// <summary>
        /// Set by any PropertyChanged on the loaded model and cleared after a successful save; it
        /// gates GetCanSave, HandleValidSubmitAsync and the close confirmation.
        /// </summary>
        public bool IsDirty { get; set; } = false;

        #endregion

        #endregion

        #region Constructor

        public ArticleIdiomaFormController(
            IAdsToastService toastService,
            IArticleIdiomaFormFacade facade,
            IStringLocalizer<ArticlesTranslation> trad)
        {
            // Each dependency is required, so a null one throws at construction rather than on
            // first use.
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
           
            EditModel = new ArticleIdiomaModel();
        }
        /// <summary>
        /// Writes every view flag in one call; callers pass the current property value for each
        /// flag they keep. For example, CanviarEstatGroups passes !ExpandGroups and echoes the
        /// other six.
        /// </summary>
        private void SetUIFlags(
            bool mostrarSortirPopupVisible,
            bool isDirty,
            bool expandGroups,
            bool isLoadingForm,
            bool isValidationFlyoutOpen,
            bool isValidationFlyoutButtonVisible,
            bool showPopup)
        {
            MostrarSortirPopupVisible = mostrarSortirPopupVisible;
            IsDirty = isDirty;
            ExpandGroups = expandGroups;
            IsLoadingForm = isLoadingForm;
            IsValidationFlyoutOpen = isValidationFlyoutOpen;
            IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
            _showPopupForm = showPopup;
        }
        #endregion

        #region Interface implementention members

        #region IBaseFormController - ForGetXXXVisible() members

        public bool GetIsFormReadOnly() => false;
        public bool GetPopupVisible() => _showPopupForm;
        /// <summary>
        /// The code field is always read-only, because the record's keys come fixed from
        /// InitFormAsync.
        /// </summary>
        public bool GetIsCodiReadOnly() => true;
        /// <summary>
        /// Saving is possible only after some model property has changed since the load or the last
        /// successful save.
        /// </summary>
        public bool GetCanSave() => IsDirty;
        public bool GetDependentTabsVisible() => _formAction == FormAction.Modificar;
        public bool GetTancarPopupVisible() => MostrarSortirPopupVisible;

        #endregion

        #region InitFormAsync / InitModificarModelAsync

        /// <summary>
        /// Resets the form for a new opening: no pending changes or confirmation, groups expanded,
        /// loading shown and popup visible, while both validation flyout flags carry over. Only
        /// FormAction.Modificar loads a model. For any other action, or when the facade returns
        /// null, model stays null and the form closes straight away through CloseFormAsync.
        /// </summary>
        public async Task InitFormAsync(
            ArticleRootModel rootModel,
            FormAction formAction,
            ArticleIdiomaPkeysReq pkeys,
            EventCallback onFormIsClosing)
        {
            RootModel = rootModel;
            OnFormIsClosing = onFormIsClosing;
            _formAction = formAction;

            SetUIFlags(
                        mostrarSortirPopupVisible: false,
                        isDirty: false,
                        expandGroups: true,
                        isLoadingForm: true,

                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: true);

            ArticleIdiomaModel? model = null;
            if (formAction == FormAction.Modificar)
                model = await InitModificarModelAsync(pkeys);

            if (model is not null)
            {
                EditModel = model;

                // Clears only the loading flag; the other flags keep the values just reset above.
                SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: false,
                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: _showPopupForm);
            }
            else
            {
                await CloseFormAsync();
            }
        }
        /// <summary>
        /// Loads the record by company, article and language codes, then subscribes the
        /// dirty-tracking handler. Because it subscribes after loading, values the facade sets
        /// while building the model do not mark the form dirty.
        /// </summary>
        private async Task<ArticleIdiomaModel?> InitModificarModelAsync(ArticleIdiomaPkeysReq pkeys)
        {
            var model = await _facade.InitModificarModelAsync(
                            pkeys.CodiEmpresa, pkeys.CodiArticle, pkeys.CodiIdioma);

            if (model is not null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
            return model;
        }
        /// <summary>
        /// Any property change, whichever property it is, sets IsDirty; the other flags pass
        /// through unchanged.
        /// </summary>
        private async void OnViewModelPropertyChangedEventHandler(object? sender, System.ComponentModel.PropertyChangedEventArgs e) =>
            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                isDirty: true,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                showPopup: _showPopupForm);

        #endregion

        #region ModificarRecord() members
        /// <summary>
        /// Saves EditModel through the facade. On failure it returns a failed result with value 0
        /// and the first message, leaving EditModel as edited. On success it reloads the record so
        /// the form shows the stored values, and returns value 1 with the first message.
        /// </summary>
        private async Task<Result<int>> ModificarModelHandlerAsync()
        {
            var response = await _facade.ModificarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault()!);

            await RefreshModelModificatAsync(EditModel.CodiEmpresa, EditModel.CodiArticle, EditModel.CodiIdioma);
            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault()!);
        }
        /// <summary>
        /// Replaces EditModel with a freshly loaded instance and attaches the dirty handler to it,
        /// so edits made after a save are tracked again.
        /// </summary>
        private async Task RefreshModelModificatAsync(int codiEmpresa, string codiArticle, string codiIdioma)
        {
            EditModel = await _facade.InitModificarModelAsync(codiEmpresa, codiArticle, codiIdioma);
            if (EditModel is not null)
            {                
                EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
        }

        #endregion

        #region DisplayToast

        /// <summary>
        /// Turns the result into a message and a level through ResultToastModel and shows them as a
        /// toast.
        /// </summary>
        private void DisplayToast(Result<int> result)
        {
            var toast = new ResultToastModel(result!);
            _toastService.ShowToast(toast.ResultDescription, toast.AdsToastLevel);
        }

        #endregion

        #region PopupClosing

        /// <summary>
        /// Cancelling stops the popup from closing by itself; TancarFormAsync then decides whether
        /// to close or to ask about discarding unsaved changes.
        /// </summary>
        public async Task PopupClosingAsync(PopupClosingEventArgs args)
        {
            args.Cancel = true;

            await TancarFormAsync();
        }

        #endregion

        #region CloseFormAsync(), BuscarTrad(), Form Flags

        /// <summary>
        /// Hides the popup and clears loading before notifying the owner through the callback
        /// stored by InitFormAsync; the other flags, IsDirty included, stay as they are.
        /// </summary>
        private async Task CloseFormAsync()
        {
            SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: false,
                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: false);
            
            await OnFormIsClosing.InvokeAsync();
        }
        /// <summary>
        /// Looks up localized text by its key in the articles translation resource.
        /// </summary>
        public string BuscarTrad(string trad) => _trad[trad]!;
        /// <summary>
        /// Toggles group expansion; for example, true becomes false and the other flags are kept.
        /// </summary>
        public void CanviarEstatGroups() =>
                    SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        isDirty: IsDirty,
                        expandGroups: !ExpandGroups,
                        isLoadingForm: IsLoadingForm,
                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: _showPopupForm);
        /// <summary>
        /// Toggles the validation flyout open or closed without changing whether its button is
        /// visible.
        /// </summary>
        public void CanviarEstatValidationFlyout() =>
                    SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: IsLoadingForm,
                        isValidationFlyoutOpen: !IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: _showPopupForm);
        public void TancarValidationFlyout() =>
                    SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: IsLoadingForm,
                        isValidationFlyoutOpen: false,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: _showPopupForm);

        #endregion

        #region SubmitAsync / HandleInvalidSubmitAsync

        /// <summary>
        /// Runs on a submit that passed validation and returns at once when nothing has changed. It
        /// first hides the validation flyout and its button; then, in modify mode, it saves the
        /// record and shows the outcome as a toast. Only a successful save clears IsDirty, so after
        /// a failure the user can submit again.
        /// </summary>
        public async Task HandleValidSubmitAsync()
        {
            if (!IsDirty) return;

            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: false,
                isValidationFlyoutButtonVisible: false,
                showPopup: _showPopupForm);

            Result<int> dbResult = new();
            if (_formAction == FormAction.Modificar)
            {
                dbResult = await ModificarModelHandlerAsync();                
            }
            DisplayToast(dbResult);

            if (dbResult.Succeeded) {
                SetUIFlags(
                    mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                    isDirty: false,
                    expandGroups: ExpandGroups,
                    isLoadingForm: IsLoadingForm,
                    isValidationFlyoutOpen: IsValidationFlyoutOpen,
                    isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                    showPopup: _showPopupForm);
            }
        }
        /// <summary>
        /// Runs on a submit that failed validation: it shows a localized failure toast with value
        /// -1, expands all groups and makes the validation flyout button visible, leaving IsDirty
        /// unchanged.
        /// </summary>
        public async Task HandleInvalidSubmitAsync()
        {
            Result<int> result = await Result<int>.FailAsync(-1, _trad["Registre invàlid, revisa els camps!"]!);
            DisplayToast(result);

            SetUIFlags(
                    mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                    isDirty: IsDirty,
                    expandGroups: true,
                    isLoadingForm: IsLoadingForm,
                    isValidationFlyoutOpen: IsValidationFlyoutOpen,
                    isValidationFlyoutButtonVisible: true,
                    showPopup: _showPopupForm);
        }

        #endregion

        #region TancarForm / OnAcceptTancarAsync / OnRejectTancarAsync

        /// <summary>
        /// With unsaved changes it shows the confirmation instead of closing; otherwise it closes
        /// at once.
        /// </summary>
        public async Task TancarFormAsync()
        {
            if (IsDirty)
            {
                SetUIFlags(
                        mostrarSortirPopupVisible: true,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: IsLoadingForm,
                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        showPopup: _showPopupForm);

                await Task.CompletedTask;
            }
            else
            {
                await CloseFormAsync();
            }
        }
        /// <summary>
        /// Confirming closes without saving, so pending edits in EditModel are never sent to the
        /// facade.
        /// </summary>
        public async Task OnAcceptTancarAsync()
        {            
            await CloseFormAsync();
        }
        /// <summary>
        /// Declining hides the confirmation and keeps the form open with its edits and dirty flag.
        /// </summary>
        public async Task OnRejectTancarAsync()
        {
            SetUIFlags(
                    mostrarSortirPopupVisible: false,
                    isDirty: IsDirty,
                    expandGroups: ExpandGroups,
                    isLoadingForm: IsLoadingForm,
                    isValidationFlyoutOpen: IsValidationFlyoutOpen,
                    isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                    showPopup: _showPopupForm);

            await Task.CompletedTask;
        }

        #endregion

        #endregion

        #region IDispossable members

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        ~ArticleIdiomaFormController()
        {
            Dispose(disposing: false);
        }
        private bool _disposed = false;
        /// <summary>
        /// Standard dispose pattern: _disposed makes repeated calls do nothing, and the change
        /// handler is detached from the current EditModel only on the Dispose path, not from the
        /// finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // dispose managed objects
                    if (EditModel is not null)
                    {
                        EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                    }
                }
                _disposed = true;
            }
        }

        #endregion
    }
}
