using DevExpress.Blazor;
using DevExpress.Data.Linq;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Application.Infrastructure.Services;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Facades;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;


namespace MyApp.Articles.StdFormPlugin.Controllers
{
  /// <summary>
  /// Grid controller listing the CBarra records of the article in RootModel. It opens the CBarra
  /// form popup for add, modify and clone, and deletes rows after a confirmation popup.
  /// </summary>
  public class CBarraGridController : ICBarraGridController
  {
    //------------------------------------------------
    //Injectable properties
    //------------------------------------------------
    #region Injectable Properties
    IStringLocalizer<ArticlesTranslation> _trad { get; set; }
    ICBarraGridFacade _facade { get; set; }
    IAdsToastService _toastService { get; set; }
    #endregion

    //------------------------------------------------
    //Data Source
    //------------------------------------------------  
    #region DataSource
        
    public EntityInstantFeedbackSource DataSource { get; set; }

    #endregion

    //------------------------------------------------
    //UI Events
    //------------------------------------------------  
    #region UIEvents
    public event Action? OnStateChanged;
    #endregion

    //------------------------------------------------
    //UI Properties
    //------------------------------------------------  
    #region UIProperties

    public CBarraPkeysReq CBarraPkeys { get; set; }

    //Bind amb el EventCallBack del parent RefreshParentForm
    EventCallback _refreshParentForm { get; set; }

    public IGrid? GridRef { get; set; }
    public IReadOnlyList<string> KeyFieldNames { get; set; }

    public bool IsLoadingGrid { get; set; }
    public ArticleRootModel RootModel { get; set; }
    public bool MostrarEliminarModelPopupVisible { get; set; }
    public bool ShowPopupForm { get; set; }

    public FormAction PopupFormAction { get; set; }

    #endregion

    //------------------------------------------------
    //Constructor
    //------------------------------------------------  
    #region Constructor
    public CBarraGridController(
      ICBarraGridFacade facade,
      IStringLocalizer<ArticlesTranslation> trad,
      IAdsToastService toastService,
      IEntityPkeysSvc entityPkeysSvc
    ){

      _facade =  facade ?? 
        throw new ArgumentNullException(
          "Facade not ijected"
        );
      _trad = trad ?? 
        throw new ArgumentNullException(
          "ApTrad not ijected"
        );
      _toastService = toastService ?? 
        throw new ArgumentNullException(
          "ToastService not ijected"
        );

      if (entityPkeysSvc == null)
        throw new ArgumentNullException(
          "EntityPkeysSvc not ijected"
        );

      // Key field names for "CBarra" are joined with ';' into the grid's KeyExpression in
      // InitGridAsync.
      KeyFieldNames = entityPkeysSvc.GetEntityPkeys("CBarra");

    }

    #endregion

    //------------------------------------------------
    //  Set User Interface flags
    //------------------------------------------------
    #region Set UI Flags
    
    void SetUIFlags(
      bool isLoadingGrid,
      bool mostrarEliminarModelPopupVisible,
      bool showPopupForm
    )
    {
      // All three flags are overwritten on each call. Callers pass the current values for the
      // flags they leave unchanged.
      IsLoadingGrid = isLoadingGrid;
      MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
      ShowPopupForm = showPopupForm;
    }

    #endregion

    //------------------------------------------------
    //  Init Grid
    //------------------------------------------------
    #region InitGrid

    //init the grid
    public async Task InitGridAsync()
    {
      // Without root keys nothing loads, and the flags and data source stay as they were.
      if (RootModel == null || RootModel.PkeysDto == null) return;

      //mentre s'estigui carregant el grid
      //mostrarem flag loading a true
      this.SetUIFlags(
        isLoadingGrid: true,
        MostrarEliminarModelPopupVisible,
        ShowPopupForm
      );

      var data = await _facade.LoadDataSourceAsync(
        RootModel.PkeysDto.CodiEmpresa,
        RootModel.PkeysDto.CodiArticle
      );

      // The old source is disposed before it is replaced, so repeated reloads don't accumulate
      // sources.
      DataSource?.Dispose();
      DataSource = new EntityInstantFeedbackSource(args => {

        //the model must include a field of the primary key
        args.KeyExpression = String.Join(";", KeyFieldNames);
        //asign query to instant feedback
        args.QueryableSource = data;
      });

      //Un cop el grid ha acabat de carregar   
      // deshabilitem el flags de loading
      this.SetUIFlags(
        isLoadingGrid: false,
        MostrarEliminarModelPopupVisible,
        ShowPopupForm
      );

      //comunicarem al view la actualització de l'estat
      OnStateChanged?.Invoke();
      
    }

    #endregion

    //------------------------------------------------
    //  Getters User Interface flags
    //------------------------------------------------
    #region User Interface flags

    public bool CanAltaRecord() 
      => RootModel != null && 
        RootModel.PkeysDto != null && 
        RootModel.PkeysDto.GetPksArray().Count() != 0;

    /// <summary>
    /// CanAltaRecord also needs root keys with at least one value. This check and the two below
    /// only need a root model.
    /// </summary>
    public bool CanModificarRecord() 
      => RootModel != null;

    public bool CanEliminarRecord() 
      => RootModel != null;

    public bool CanClonarRecord() 
      => RootModel != null;

    #endregion

    
    //------------------------------------------------
    //Get pkeys from selected model
    //------------------------------------------------
    #region GetPkeyValues
    object[] GetPkeyValues(
      object model
    )
    {
      //initialize an empty array
      object[] pkeys = Array.Empty<object>();

      //if the gridref is assigned
      if (GridRef != null)
      {
        //iterate the list of the key field name list
        foreach (string keyName in GridRef.KeyFieldNames)
        {
          //take the key field value from the model
          //of the selected row
          var pkeyValue = GridRef.GetDataItemValue(model, keyName);

          //append the pkey value to the list
          //because the pkey values will be sent as an array
          pkeys = pkeys.Append(pkeyValue).ToArray();
        }
      }

      // The array is empty while GridRef is unset. Callers index [0] to [2], so they then throw
      // IndexOutOfRangeException.
      return pkeys;

    }
    #endregion
    
    //------------------------------------------------
    //  Handlers
    //------------------------------------------------
    #region Handlers

    async Task<Result<int>> DeleteItemAsync()
    {
      // Fails with a translated message when no row has been chosen for deletion.
      if (CBarraPkeys == null)
        return await Result<int>.FailAsync(
          0, BuscarTrad("No s'ha trobat cap registre.")
        );

      // The confirmation popup is hidden and the parent refreshed whether or not the delete
      // succeeded. Only the returned result differs.
      var response =  await _facade.EliminarModelAsync(
        CBarraPkeys.CodiEmpresa,
        CBarraPkeys.CodiArticle,
        CBarraPkeys.CodiCBarra
      );

      //ocultem el popup de comprovació de l'eliminació
      this.SetUIFlags(
        this.IsLoadingGrid,
        mostrarEliminarModelPopupVisible: false,
        this.ShowPopupForm
      );

      //refresquem el parent form amb les dades modificades
      await _refreshParentForm.InvokeAsync();

      //Si no ha sortit bé retornem el missatge
      if (!response.Succeeded)
        return await Result<int>
        .FailAsync(0, response.Messages.FirstOrDefault());

      //si ha sortit bé retornem el resultat
      return await Result<int>
        .SuccessAsync(1, response.Messages.FirstOrDefault());

    }
    #endregion

    //------------------------------------------------
    //  DisplayToast
    //------------------------------------------------
    #region DisplayToast
    void DisplayToast(Result<int> result){

      //creem el model per al toast
      var model = new ResultToastModel(result);

      //mostrem el missatge de toast
      _toastService.ShowToast(
        model.ResultDescription,
        model.AdsToastLevel
      );
    }
    #endregion

    //------------------------------------------------
    //  PopupFormIsClosed
    //------------------------------------------------
    #region PopupFormIsClosed
    public async Task PopupFormIsClosedAsync()
    {
      //ocultem el popup form
      SetUIFlags(
        isLoadingGrid: this.IsLoadingGrid,
        this.MostrarEliminarModelPopupVisible,
        showPopupForm: false
      );

      //refresquem el grid
      await InitGridAsync();

      //refresquem el parent form
      await _refreshParentForm.InvokeAsync();
      
    }
    #endregion

    //------------------------------------------------
    //  Getters del controller
    //------------------------------------------------
    #region getters del controller
    
    public string BuscarTrad(string trad) => _trad[trad];

    #endregion

    //------------------------------------------------
    //  Handlers del grid
    //------------------------------------------------
    #region handlers del grid

    public async Task AltaModelAsync()
    {
      //show popup
      PopupFormAction = FormAction.Alta;
      // CBarraPkeys is left as it was. For Alta the form builds the new model from RootModel's
      // keys and ignores the pkeys it is passed.
      SetUIFlags(
        IsLoadingGrid,
        this.MostrarEliminarModelPopupVisible,
        showPopupForm: true
      );
      
      await Task.CompletedTask;
    }

    public async Task ModificarModelAsync(object model)
    {
      if (model != null)
      {
        PopupFormAction = FormAction.Modificar;
        var pkeys = GetPkeyValues(model);
        // The casts assume the grid key order is company, article, code, typed int, string,
        // string.
        this.CBarraPkeys = new() {
          CodiEmpresa = (int)pkeys[0],
          CodiArticle = (string)pkeys[1],
          CodiCBarra = (string)pkeys[2]
        };
        this.SetUIFlags(
          IsLoadingGrid,
          this.MostrarEliminarModelPopupVisible,
          showPopupForm: true
        );
      }
      
      await Task.CompletedTask;
    }

    public async Task EliminarModelAsync(object model)
    {
      var pkeys = GetPkeyValues(model);
      // These keys are kept until the user answers the confirmation popup. DeleteItemAsync then
      // uses them.
      this.CBarraPkeys = new() {
        CodiEmpresa = (int)pkeys[0],
        CodiArticle = (string)pkeys[1],
        CodiCBarra = (string)pkeys[2]
      };
      

      //mostrem el popup per a comprovació de l'operació del usuari
      SetUIFlags(
        IsLoadingGrid,
        mostrarEliminarModelPopupVisible: true,
        ShowPopupForm
      );
      
      await Task.CompletedTask;
    }

    //Handler que recull el botó yes del popup 
    public async Task OnAcceptEliminarModelAsync(){
      // The grid reloads after both a successful and a failed delete.
      var result = await DeleteItemAsync();

      //mostrem el toast
      DisplayToast(result);
      //refresquem el grid
      await InitGridAsync();
    }

    //Handler que recull el botó no del popup
    public async Task OnRejectEliminarModelAsync(){
      //ocultem el popup de comprovació de l'eliminació
      SetUIFlags(
        IsLoadingGrid,
        mostrarEliminarModelPopupVisible: false,
        ShowPopupForm
      );

      await Task.CompletedTask;
    }

    public async Task ClonarModelAsync(object model)
    {
      if (model != null)
      {
        // Clone passes the source row's keys. The form loads that record, and its save inserts a
        // new one.
        PopupFormAction = FormAction.Clonar;
        var pkeys = GetPkeyValues(model);
        this.CBarraPkeys = new() {
          CodiEmpresa = (int)pkeys[0],
          CodiArticle = (string)pkeys[1],
          CodiCBarra = (string)pkeys[2]
        };
        this.SetUIFlags(
          IsLoadingGrid,
          this.MostrarEliminarModelPopupVisible,
          showPopupForm: true
        );
      }
      
      await Task.CompletedTask;
    }
    #endregion


    //------------------------------------------------
    //  IDispose
    //------------------------------------------------
    #region Dispose
    bool _disposed = false;

    ~CBarraGridController() 
    { 
      Dispose(disposing: false);
    }

    /// <summary>
    /// Standard dispose pattern. The finalizer path skips DataSource, and _disposed makes repeated
    /// calls no-ops.
    /// </summary>
    protected virtual void Dispose(
      bool disposing
    )
    { 
      if (!_disposed)
      {
        if (disposing)
        {
          //dispose the controller managed objects
          DataSource?.Dispose();
        }
        _disposed = true;
      }
    }

    public void Dispose()
    {
      Dispose(disposing: true);
      GC.SuppressFinalize(this);
    }

    #endregion

  }
}
