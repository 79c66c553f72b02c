/*
 * Backs the grid that lists an article's warehouse stock records. InitGridAsync loads a queryable
 * through the facade for RootModel's company and article, wraps it in a DevExpress
 * EntityInstantFeedbackSource keyed by the entity's key field names, and raises OnStateChanged.
 * ModificarModelAsync reads the key values of the chosen row into ExistenciaMagatzemPkeys and
 * opens the edit popup. When the popup closes, PopupFormIsClosedAsync hides it, reloads the grid
 * and invokes _refreshParentForm. RootModel must be set before InitGridAsync, and GridRef before
 * ModificarModelAsync.
 */
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Facades;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Application.Infrastructure.Services;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common;
using MyApp.Common.Enums;
using MyApp.Common.Services;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public class ExistenciaMagatzemGridController : IExistenciaMagatzemGridController
    {

        #region Injects

        IStringLocalizer<ArticlesTranslation> _trad { get; set; }
        IExistenciaMagatzemGridFacade _facade { get; set; }
        IAdsToastService _toastService { get; set; }


        #endregion

        #region Public Properties ------------------------------------------------------------------------

        public EntityInstantFeedbackSource DataSource { get; set; }

        #endregion

        #region Events -------------------------------------------------------------------------------

        public event Action? OnStateChanged;
        public ExistenciaMagatzemPkeysReq ExistenciaMagatzemPkeys { get; set; }

        #endregion

        #region Private Properties -----------------------------------------------------------------------

        /// <summary>
        /// Invoked after the edit popup closes and the grid has been reloaded.
        /// </summary>
        EventCallback _refreshParentForm { get; set; }

        #endregion

        #region Public Properties ------------------------------------------------------------------------

        public IGrid? GridRef { get; set; }
        public IReadOnlyList<string> KeyFieldNames { get; set; }
        public bool IsLoadingGrid { get; set; }
        public ArticleRootModel RootModel { get; set; }
        public bool ShowPopupForm { get; set; }
        public FormAction PopupFormAction { get; set; }

        #endregion

        #region Constructor ------------------------------------------------------------------------------

        public ExistenciaMagatzemGridController(IExistenciaMagatzemGridFacade facade,
                                               IStringLocalizer<ArticlesTranslation> trad,
                                               IAdsToastService toastService,
                                               IEntityPkeysSvc entityPkeysSvc)
        {
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("ApTrad not ijected");
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");

            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            // The key names come from the service for the entity name "ExistenciaMagatzem". They
            // form the grid's key expression, and GetPkeyValues reads values in the grid's
            // KeyFieldNames order.
            KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ExistenciaMagatzem");
        }

        private void SetUIFlags(bool isLoadingGrid, bool showPopupForm)
        {
            IsLoadingGrid = isLoadingGrid;
            ShowPopupForm = showPopupForm;
        }

        #endregion

        #region Init Grid ------------------------------------------------------------------------------

        public async Task InitGridAsync()
        {
            // Without a root model or its keys there is nothing to query, so the grid is left as
            // it is.
            if (RootModel == null || RootModel.PkeysDto == null) return;

            SetUIFlags(true, ShowPopupForm);

            var data = await _facade.LoadDataSourceAsync(RootModel.PkeysDto.CodiEmpresa, RootModel.PkeysDto.CodiArticle);

            // Each load builds a new source, so the previous one is disposed before it is
            // replaced.
            DataSource?.Dispose();
            DataSource = new EntityInstantFeedbackSource(e =>
            {
                // Joins the key names with semicolons. For example, the names X, Y and Z give
                // "X;Y;Z".
                e.KeyExpression = String.Join(";", KeyFieldNames);
                e.QueryableSource = data;
            });

            SetUIFlags(false, ShowPopupForm);
            // Raised after the loading flag clears, so a subscriber re-renders with the new
            // source.
            OnStateChanged?.Invoke();
        }


        #endregion

        #region UI Methods-------------------------------------------------------------------------------

        public bool CanModificarRecord()
        {
            return RootModel != null;
        }

        #endregion


        #region Private Methods---------------------------------------------------------------------------

        /// <summary>
        /// Returns the row's values in the order of GridRef.KeyFieldNames. When GridRef is null, it
        /// returns an empty array.
        /// </summary>
        private object[] GetPkeyValues(object model)
        {
            var pkeyValues = Array.Empty<object>();
            if (GridRef != null)
            {
                foreach (var keyProperties in GridRef.KeyFieldNames)
                {
                    // Append followed by ToArray builds a new array for each key, so the result
                    // holds one value per key name.
                    pkeyValues = pkeyValues.Append(GridRef.GetDataItemValue(model, keyProperties)).ToArray();
                }
            }
            return pkeyValues;
        }
        #endregion

        #region Event Handlers -----------------------------------------------------------------------------

        public async Task PopupFormIsClosedAsync()
        {
            // Hides the popup first, then reloads the data and finally notifies the parent, in
            // that order.
            SetUIFlags(IsLoadingGrid, false);

            await InitGridAsync();
            await _refreshParentForm.InvokeAsync();
        }

        #endregion

        #region IExistenciaMagatzemGridController -------------------------------------------------------------------------

        public string BuscarTrad(string trad) => _trad[trad];

        #endregion

        #region IModificarGridController -----------------------------------------------------------------------------

        public async Task ModificarModelAsync(object model)
        {
            if (model != null)
            {
                PopupFormAction = FormAction.Modificar;
                object[] pkeys = GetPkeyValues(model);

                // The casts require the grid's key order to be company (int), article (string) and
                // warehouse (int). An empty array or a different order throws at this point.
                ExistenciaMagatzemPkeys = new ExistenciaMagatzemPkeysReq
                {
                    CodiEmpresa = (int) pkeys[0],
                    CodiArticle = (string) pkeys[1],
                    CodiMagatzem = (int) pkeys[2],
                };

                // Opening the popup is only a flag change. The form reads the keys in
                // ExistenciaMagatzemPkeys and PopupFormAction.
                SetUIFlags(IsLoadingGrid, true);
            }

            await Task.CompletedTask;
        }

        #endregion

        #region Dispose ----------------------------------------------------------------------------
        private bool _disposed = false;

        /// <summary>
        /// Destructor for the class.
        /// </summary>
        ~ExistenciaMagatzemGridController()
        {
            Dispose(false); // Dispose(bool disposing) is called with disposing=false to free unmanaged resources
        }

        /// <summary>
        /// Protected virtual method to dispose of managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// If true, disposes managed resources. If false, disposes unmanaged resources only.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources here
                    DataSource?.Dispose();
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // Suppress finalization to prevent the garbage collector from calling the destructor
        }
        #endregion
    }
}
