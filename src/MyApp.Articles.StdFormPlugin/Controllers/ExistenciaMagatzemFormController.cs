/*
 * Drives the popup form that edits one warehouse stock record of an article. InitFormAsync loads
 * the record through the facade in Modificar mode and subscribes to its PropertyChanged event so
 * that any edit sets IsDirty. Every UI flag change goes through SetUIFlags, which always takes all
 * seven flags, so each caller passes the current value for the flags it keeps. Saving writes
 * through the facade, reloads the record and shows a toast. Closing goes through TancarFormAsync,
 * which asks for confirmation while the form is dirty, and then CloseFormAsync, which hides the
 * popup and invokes the parent's OnFormIsClosing callback. InitFormAsync has to run before the
 * other members are used.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Facades;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using System.ComponentModel;

namespace MyApp.Articles.StdFormPlugin.Controllers
{

    public class ExistenciaMagatzemFormController : IExistenciaMagatzemFormController
    {

        #region Injects

        IAdsToastService _toastService { get; set; }
        IExistenciaMagatzemFormFacade _facade { get; set; }
        IStringLocalizer<ArticlesTranslation> _trad { get; set; }

        #endregion

        #region Events -------------------------------------------------------------------------------

        public event Action? OnFormStateChanged;

        #endregion

        #region Private Properties --------------------------------------------------------------------

        // Estat del formulari
        private FormAction _formAction { get; set; }

        // Flags
        private bool _showPopupForm { get; set; }


        #endregion


        #region Public Properties --------------------------------------------------------------------

        // Estat del formulari
        public bool IsLoadingForm { get; set; }
        public int ActiveTabIndex { get; set; }
        public bool ExpandGroups { get; set; }
        /// <summary>
        /// The constructor sets an empty instance so the form has an object to bind before
        /// InitFormAsync runs. The model is replaced after loading and again after each successful
        /// save.
        /// </summary>
        public ExistenciaMagatzemModel EditModel { get; set; }
        public ArticleRootModel RootModel { get; set; }


        /// <summary>
        /// Controls the exit confirmation. TancarFormAsync sets it to true when there are unsaved
        /// changes, OnRejectTancarAsync sets it back to false, and GetTancarPopupVisible exposes
        /// it.
        /// </summary>
        public bool MostrarSortirPopupVisible { get; set; }

        /// <summary>
        /// Supplied by the parent in InitFormAsync and invoked by CloseFormAsync. Until
        /// InitFormAsync runs it holds the default EventCallback.
        /// </summary>
        public EventCallback OnFormIsClosing { get; set; }
        public bool IsValidationFlyoutButtonVisible { get; set; }
        public bool IsValidationFlyoutOpen { get; set; }
        /// <summary>
        /// Set to true by the PropertyChanged handler and cleared after a successful save. It
        /// controls GetCanSave, whether HandleValidSubmitAsync does anything, and whether closing
        /// asks for confirmation.
        /// </summary>
        public bool IsDirty { get; set; }

        #endregion

        #region Constructor ----------------------------------------------------------------------------


        public ExistenciaMagatzemFormController(IAdsToastService toastService,
                                                IExistenciaMagatzemFormFacade facade,
                                                IStringLocalizer<ArticlesTranslation> trad)
        {
            // Each dependency is required. A missing one stops construction with an
            // ArgumentNullException.
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");

            EditModel = new ExistenciaMagatzemModel();
            
        }

        #endregion

        #region UI Flags ------------------------------------------------------------------------------

        /// <summary>
        /// Estableix el valor de totes les propietats relacionades amb la UI
        /// </summary>
        private void SetUIFlags(bool mostrarSortirPopupVisible,
                                bool isDirty,
                                bool expandGroups,
                                bool isLoadingForm,
                                bool isValidationFlyoutOpen,
                                bool isValidationFlyoutButtonVisible,
                                bool showPopup)
        {
            // Assigns all seven flags at once. Callers pass the current property value for every
            // flag they do not want to change.
            MostrarSortirPopupVisible = mostrarSortirPopupVisible;
            IsDirty = isDirty;
            ExpandGroups = expandGroups;
            IsLoadingForm = isLoadingForm;
            IsValidationFlyoutOpen = isValidationFlyoutOpen;
            IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
            _showPopupForm = showPopup;
        }

        /// <summary>
        /// Determina si el formulari és només lectura.
        /// </summary>
        /// <returns>True si el formulari és només lectura; en cas contrari, false.</returns>
        public bool GetIsFormReadOnly()
        {
            // The form is never read-only here. Only the codes are locked, because
            // GetIsCodiReadOnly returns true unconditionally.
            return false;
        }

        public bool GetPopupVisible()
        {
            // Set to true at the start of InitFormAsync and back to false only in CloseFormAsync.
            return _showPopupForm;
        }

        /// <summary>
        /// Determina si el codi és només lectura.
        /// </summary>
        /// <returns>True si el codi és només lectura; en cas contrari, false.</returns>
        public bool GetIsCodiReadOnly()
        {
            return true;
        }

        /// <summary>
        /// Determina si es pot desar el formulari
        /// </summary>
        public bool GetCanSave()
        {
            // Saving is offered only while there are unsaved edits.
            return IsDirty;
        }

        public bool GetDependentTabsVisible()
        {
            // Tabs that depend on the record appear only when an existing record is being
            // modified.
            return _formAction == FormAction.Modificar;
        }

        public bool GetTancarPopupVisible()
        {
            return MostrarSortirPopupVisible;
        }

        #endregion

        #region Init Form ------------------------------------------------------------------------------

        /// <summary>
        /// Stores the root model and the close callback first, because CloseFormAsync may need the
        /// callback before the method returns.
        /// </summary>
        public async Task InitFormAsync(ArticleRootModel rootModel, FormAction formAction, ExistenciaMagatzemPkeysReq pkeys, EventCallback onFormIsClosing)
        {

            RootModel = rootModel;
            OnFormIsClosing = onFormIsClosing;

            _formAction = formAction;
            // Starts from a clean state: confirmation hidden, not dirty, groups expanded, loading,
            // popup shown. The validation flyout flags keep their current values.
            SetUIFlags(false, false, true, true,IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, true);

            // The model stays null for any action other than Modificar. For example, a new-record
            // action skips loading, reaches CloseFormAsync, and the popup closes straight away.
            ExistenciaMagatzemModel model = null;

            if (formAction == FormAction.Modificar)
                model = await InitModificarModelAsync(pkeys);

            if (model != null)
            {
                EditModel = model;
                // Once the model is loaded, only the loading flag changes, so the form stops
                // showing its loading state.
                SetUIFlags(MostrarSortirPopupVisible, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            }
            else
            {
                // Also reached when the facade finds no record for the keys.
                await CloseFormAsync();
            }

        }

        #endregion

        #region Logic ---------------------------------------------------------------------------------

        /// <summary>
        /// Inicia un nou model de modificació utilitzant les claus primàries especificades.
        /// </summary>
        /// <param name="pkeys">Les claus primàries necessàries per inicialitzar el model existent.</param>
        /// <returns>Retorna el TModel inicialitzat amb les dades existents.</returns>
        private async Task<ExistenciaMagatzemModel?> InitModificarModelAsync(ExistenciaMagatzemPkeysReq pkeys)
        {
            // Looks up the record by company, article and warehouse codes. The result may be null,
            // and the caller handles that case.
            var model = await _facade.InitModificarModelAsync(pkeys.CodiEmpresa, pkeys.CodiArticle, pkeys.CodiMagatzem);
            
            // Subscrivim el PropertyChanged event handler
            if (model != null)
            {
                // Subscribing here is what lets edits made in the UI mark the form dirty.
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }

            return model;
        }

        /// <summary>
        /// Any property change marks the form dirty. No other flag changes, and the changed
        /// property is not inspected.
        /// </summary>
        private async void OnViewModelPropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            SetUIFlags(MostrarSortirPopupVisible, true, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        }

        /// <summary>
        /// On failure, returns a failed Result carrying 0 and the facade's first message. On
        /// success, reloads the record and returns success carrying 1.
        /// </summary>
        private async Task<Result<int>> ModificarModelHandlerAsync()
        {
            var response = await _facade.ModificarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());

            // Reloads from the store so EditModel reflects the values that were saved. The reload
            // uses the keys of the model that was just written.
            await RefreshModelModificatAsync(EditModel.CodiEmpresa, EditModel.CodiArticle, EditModel.CodiMagatzem);
            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        private async Task RefreshModelModificatAsync(int codiEmpresa, string codiArticle, int codiMagatzem)
        {
            // Replaces EditModel with a fresh instance from the facade, and the handler is
            // attached to that new instance. The facade may return null here.
            EditModel = await _facade.InitModificarModelAsync(codiEmpresa, codiArticle, codiMagatzem);

            // Subscrivim el PropertyChanged event handler
            if (EditModel != null)
            {
                EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
        }

        #endregion

        #region Private Methods------------------------------------------------------------------------

        /// <summary>
        /// ResultToastModel turns the result into the text and the level of the toast.
        /// </summary>
        private void DisplayToast(Result<int> result)
        {
            var toast = new ResultToastModel(result);
            _toastService.ShowToast(toast.ResultDescription, toast.AdsToastLevel);
        }

        /// <summary>
        /// Cancels the popup's own close so that the dirty check in TancarFormAsync decides. The
        /// popup then disappears only when CloseFormAsync clears the popup flag.
        /// </summary>
        public async Task PopupClosingAsync(PopupClosingEventArgs args)
        {
            args.Cancel = true;
            await TancarFormAsync();
        }


        /// <summary>
        /// Clears the loading and popup flags before notifying the parent, so the form is already
        /// hidden when the callback runs.
        /// </summary>
        private async Task CloseFormAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, false);
            await OnFormIsClosing.InvokeAsync();
        }

        #endregion

        #region Interfície UI ---------------------------------------------------------------------------

        /// <summary>
        /// The localizer result converts implicitly to its string value.
        /// </summary>
        public string BuscarTrad(string trad) => _trad[trad];

        public void CanviarEstatGroups()
        {
            // Flips the expanded state of the groups.
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, !ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen,IsValidationFlyoutButtonVisible, _showPopupForm);
        }

        public void CanviarEstatValidationFlyout()
        {
            // Flips the validation flyout between open and closed.
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, ExpandGroups, IsLoadingForm, !IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        }

        public void TancarValidationFlyout()
        {
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, ExpandGroups, IsLoadingForm, false, IsValidationFlyoutButtonVisible, _showPopupForm);
        }

        public async Task HandleValidSubmitAsync()
        {
            // Without changes there is nothing to save and no toast is shown.
            if (!IsDirty) return;

            // Closes the validation flyout and hides its button while the save runs.
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, ExpandGroups, IsLoadingForm, false, false, _showPopupForm);

            // For any action other than Modificar this default Result is not replaced, but it is
            // still passed to DisplayToast.
            Result<int> dbResult = new();

            if (_formAction == FormAction.Modificar)
            {
                dbResult = await ModificarModelHandlerAsync();
            }

            DisplayToast(dbResult);

            if (dbResult.Succeeded)
            {
                // Clearing IsDirty turns off GetCanSave and lets the next close skip the
                // confirmation.
                SetUIFlags(MostrarSortirPopupVisible, false, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            }
        }

        public async Task HandleInvalidSubmitAsync()
        {
            // The failure code -1 and the localized message become an error-level toast through
            // DisplayToast.
            var result = await Result<int>.FailAsync(-1, _trad["Registre invàlid, revisa els camps!"].Value);
            DisplayToast(result);
            // Expands the groups and shows the flyout button so the invalid fields can be found.
            SetUIFlags(MostrarSortirPopupVisible, IsDirty, true, IsLoadingForm, IsValidationFlyoutOpen, true, _showPopupForm);
        }

        
        public async Task TancarFormAsync()
        {
            if (IsDirty)
            {
                // With unsaved changes, the exit confirmation is shown and the form stays open.
                SetUIFlags(true, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
                await Task.CompletedTask;
            }
            else
            {
                await CloseFormAsync();
            }
        }
        
        public async Task OnAcceptTancarAsync()
        {
            // Closes without saving. Any pending edits in EditModel are dropped along with the
            // form.
            await CloseFormAsync();
        }

        public async Task OnRejectTancarAsync()
        {
            // Hides the confirmation and keeps the form open with its edits still dirty.
            SetUIFlags(false, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            await Task.CompletedTask;
        }
        

        #endregion

        #region Dispose ----------------------------------------------------------------------------
        private bool _disposed = false;
        // Destructor per a la classe.
        ~ExistenciaMagatzemFormController()
        {
            Dispose(false);
        }

        // Protected virtual method
        protected virtual void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated calls do nothing.
            if (!_disposed)
            {
                // Only an explicit Dispose detaches the handler. The finalizer path does not touch
                // other managed objects.
                if (disposing)
                {
                    // Dispose EditModel event handlers

                    if (EditModel != null)
                        EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                }

                _disposed = true;
            }
        }

        // Public implementation of Dispose pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
