/*
 * Lists the language records of one article in a DevExpress grid and opens a popup form to edit
 * the chosen one. InitGridAsync queries the facade by the root model's company and article and
 * wraps the result in an instant-feedback source keyed by the entity's primary key names.
 * ModificarModelAsync reads the chosen row's key values into ArticleIdiomaPkeys and shows the
 * popup; PopupFormIsClosedAsync hides it, reloads the grid and notifies the parent. RootModel and
 * its PkeysDto must be set before anything loads.
 */
using DevExpress.Data.Linq;
using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using MyApp.Application.Infrastructure.Services;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdFormPlugin.Facades;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.BlazorServer.Abstractions.ViewControllers;


namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public class ArticleIdiomaGridController : IArticleIdiomaGridController
    {
        #region Private members

        private IStringLocalizer<ArticlesTranslation> _trad { get; set; }
        private IArticleIdiomaGridFacade _facade { get; set; }
        private IAdsToastService _toastService { get; set; }

        #endregion

        #region Public members and callbacks

        public EntityInstantFeedbackSource DataSource { get; set; } = default!;
        public event Action? OnStateChanged;

        #region Overrides with public backing fields

        public ArticleIdiomaPkeysReq ArticleIdiomaPkeys { get; set; } = default!;
        #endregion

        #region Private pròpietats (amb backing field)

        private EventCallback _refreshParentForm { get; set; }

        #endregion

        #region Public pròpietats (amb backing field)

        public IGrid? GridRef { get; set; }
        /// <summary>
        /// Key field names that IEntityPkeysSvc returns for "ArticleIdioma", fixed in the
        /// constructor and joined into the data source's key expression.
        /// </summary>
        public IReadOnlyList<string> KeyFieldNames { get; set; } = default!;
        public bool IsLoadingGrid { get; set; } = false;
        public ArticleRootModel RootModel { get; set; } = default!;
        public bool ShowPopupForm { get; set; } = false;
        public FormAction PopupFormAction { get; set; } = FormAction.None;

        #endregion

        #endregion

        #region Constructor

        public ArticleIdiomaGridController(
            IArticleIdiomaGridFacade facade,
            IStringLocalizer<ArticlesTranslation> trad,
            IAdsToastService toastService,
            IEntityPkeysSvc entityPkeysSvc)
        {
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("ApTrad not ijected");
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
            
            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ArticleIdioma");
        }
        /// <summary>
        /// Sets both grid flags together; callers pass the current value to keep one unchanged.
        /// </summary>
        private void SetUIFlags(
            bool isLoadingGrid,
            bool showPopupForm)
        {
            IsLoadingGrid = isLoadingGrid;
            ShowPopupForm = showPopupForm;
        }
        #endregion

        #region Interface implementention members

        #region IGridController - BrowseData()/GetGlobalFlags()/SelectionChanged() members

        /// <summary>
        /// Does nothing until RootModel and its PkeysDto are set. The previous DataSource is
        /// disposed before it is replaced, and OnStateChanged lets the view re-render with the new
        /// source.
        /// </summary>
        public async Task InitGridAsync()
        {
            if (RootModel == null || RootModel.PkeysDto == null) return;

            SetUIFlags(
                isLoadingGrid: true,
                showPopupForm: ShowPopupForm);

            var data = await _facade.LoadDataSourceAsync(RootModel.PkeysDto.CodiEmpresa, RootModel.PkeysDto.CodiArticle);
            DataSource?.Dispose();
            DataSource = new EntityInstantFeedbackSource(e =>
            {
                // Multiple keys are joined with semicolons; for example, the names A, B and C give
                // "A;B;C".
                e.KeyExpression = string.Join(";", KeyFieldNames);
                e.QueryableSource = data;
            });

            SetUIFlags(
                    isLoadingGrid: false,
                    showPopupForm: ShowPopupForm);

            OnStateChanged?.Invoke();
        }
        /// <summary>
        /// Editing is allowed once a root model has been assigned.
        /// </summary>
        public bool CanModificarRecord() => RootModel != null;
        /// <summary>
        /// Collects the row's values for the grid's key fields in their listed order, so three key
        /// fields yield a three-element array. Without a grid reference the array is empty.
        /// </summary>
        private object[] GetPkeyValues(object model)
        {
            object[] result = Array.Empty<object>();
            if (GridRef != null)
                foreach (var item in GridRef.KeyFieldNames)
                {
                    result = result.Append(GridRef.GetDataItemValue(model, item)).ToArray();
                }
            return result;
        }
        /// <summary>
        /// Hides the popup and reloads the grid so saved edits show, then invokes the parent
        /// refresh callback.
        /// </summary>
        public async Task PopupFormIsClosedAsync()
        {
            SetUIFlags(
                isLoadingGrid: IsLoadingGrid,
                showPopupForm: false);

            await InitGridAsync();
            await _refreshParentForm.InvokeAsync();
        }

        #endregion

        #region BuscarTrad()

        public string BuscarTrad(string trad) => _trad[trad]!;

        #endregion

        #region ModificarRecord() members

        /// <summary>
        /// Ignores a null row. The key array is read by position, so the grid's key fields must be
        /// ordered as company (int), article (string), language (string). The popup is shown only
        /// after ArticleIdiomaPkeys and PopupFormAction are set.
        /// </summary>
        public async Task ModificarModelAsync(object? model)
        {
            if (model != null)
            {
                PopupFormAction = FormAction.Modificar;

                var pkeys = GetPkeyValues(model);

                ArticleIdiomaPkeys = new ArticleIdiomaPkeysReq()
                {
                    CodiEmpresa = (int)pkeys[0],
                    CodiArticle = (string)pkeys[1],
                    CodiIdioma = (string)pkeys[2]
                };

                SetUIFlags(
                    isLoadingGrid: IsLoadingGrid,
                    showPopupForm: true);
            }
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
        ~ArticleIdiomaGridController()
        {
            Dispose(disposing: false);
        }
        private bool _disposed = false;
        /// <summary>
        /// Disposes the data source only on an explicit Dispose call; _disposed makes later calls
        /// do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // dispose managed objects
                    DataSource?.Dispose();
                }
                _disposed = true;
            }
        }

        #endregion
    }
}
