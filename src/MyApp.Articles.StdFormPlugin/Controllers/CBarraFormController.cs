using System.ComponentModel;
using DevExpress.Blazor;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Facades;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
  /// <summary>
  /// Popup form controller for a CBarra record of the article in RootModel. It handles add, modify
  /// and clone, and tracks unsaved changes through the model's PropertyChanged. It asks for
  /// confirmation before deleting, or before closing with pending changes.
  /// </summary>
  public class CBarraFormController : ICBarraFormController
  {
    //------------------------------------------------
    //Injected Properties
    //------------------------------------------------
    #region Injected Properties

    IAdsToastService _toastService { get; set; }
    ICBarraFormFacade _facade { get; set; }
    IStringLocalizer<ArticlesTranslation> _trad { get; set; }

    #endregion

    //------------------------------------------------
    //Data Source
    //------------------------------------------------
    #region Data Source

    public IList<TipusCBarraMinimalRes> TipusCBarresDataSource { get; private set; }
    
    #endregion

    //------------------------------------------------
    //UI Properties
    //------------------------------------------------
    #region UI Properties

    public event Action OnFormStateChanged;

    //estat del Formulari
    FormAction _formAction { get; set; }
    /// <summary>
    /// Popup visibility is changed only through SetUIFlags and read through GetPopupVisible.
    /// </summary>
    bool _showPopupForm { get; set; }
    public bool IsLoadingForm { get; set; }
    public int ActiveTabIndex { get; set; }
    public bool ExpandGroups { get; set; }

    #endregion
     
    //------------------------------------------------
    //Model Properties
    //------------------------------------------------
    #region Model Properties

    public CBarraModel EditModel { get; set; }
    public ArticleRootModel RootModel { get; set; }

    #endregion

    //------------------------------------------------
    //Event Callback properties
    //------------------------------------------------
    #region Event Callback Properties

    public bool MostrarSortirPopupVisible { get; set; }

    public EventCallback OnFormIsClosing { get; set; }

    #endregion

    //------------------------------------------------
    //Button Properties
    //------------------------------------------------
    #region Button Properties

    public bool IsValidationFlyoutButtonVisible { get; set; }
    public bool IsValidationFlyoutOpen { get; set; }
    public bool IsDirty { get; set; }
    public bool IsEliminarModelButtonEnabled { get; set; }
    public bool MostrarEliminarModelPopupVisible { get; set; }
    
    #endregion
    
    public CBarraFormController(IAdsToastService toastService, 
      ICBarraFormFacade facade, 
      IStringLocalizer<ArticlesTranslation> trad)
    {

      _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
      _facade = facade ?? throw  new ArgumentNullException("Facade not ijected");
      _trad = trad ?? throw new ArgumentNullException("Trad not ijected");

      // Starts with an empty model so the view can bind before InitFormAsync loads the real one.
      EditModel = new CBarraModel();
    }

    //------------------------------------------------
    //  Set User Interface flags
    //------------------------------------------------
    #region SetUserInterFaceFlags

    void SetUIFlags(
      bool mostrarSortirPopupVisible,
      bool mostrarEliminarModelPopupVisible,
      bool isEliminarModelButtonEnabled,
      bool isDirty,
      bool expandGroups,
      bool isLoadingForm,
      bool isValidationFlyoutOpen,
      bool isValidationFlyoutButtonVisible,
      bool showPopup
    )
    {

      // Every flag is overwritten on each call. Callers pass the current property value for flags
      // they don't mean to change, so a new flag must be threaded through every call site.
      MostrarSortirPopupVisible = mostrarSortirPopupVisible;
      MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;

      IsEliminarModelButtonEnabled = isEliminarModelButtonEnabled;
      IsDirty = isDirty;
      ExpandGroups = expandGroups;
      IsLoadingForm = isLoadingForm;
      IsValidationFlyoutOpen = isValidationFlyoutOpen;
      IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
      _showPopupForm = showPopup;
      
    }

    #endregion

    //------------------------------------------------
    //  Getter methods for user interface flags
    //------------------------------------------------
    #region Get user interface flags

    public bool GetIsFormReadOnly() => false;

    public bool GetPopupVisible() => _showPopupForm;

    /// <summary>
    /// The code is editable only in add and clone. Once the record exists (Modificar, including
    /// after a successful add), its key is locked.
    /// </summary>
    public bool GetIsCodiReadOnly() => _formAction == FormAction.Modificar;

    public bool GetCanSave() => IsDirty;

    /// <summary>
    /// Dependent tabs need an existing record, so they appear only in Modificar, which a successful
    /// add also switches to.
    /// </summary>
    public bool GetDependentTabsVisible() => _formAction == FormAction.Modificar; 
    
    public bool GetTancarPopupVisible() => MostrarSortirPopupVisible;
    
    #endregion

    //------------------------------------------------
    //Init Form
    //------------------------------------------------
    #region Init Form

    //iniciem el formulari
    public async Task InitFormAsync(
      ArticleRootModel rootModel,
      FormAction formAction,
      CBarraPkeysReq pkeys,
      EventCallback onFormIsClosing
    )
    {

      //asignem el model seleccionat del formulari
      RootModel = rootModel;
      //asignem el event callback de sortida del formulari
      OnFormIsClosing = onFormIsClosing;

      //el formuari s'inicialitza amb una acció determinada
      _formAction = formAction;
      
      //Mentre carreguem el formulari
      // mostrem el flag de IsLoading a true
      SetUIFlags(
        mostrarSortirPopupVisible: false,
        mostrarEliminarModelPopupVisible: false,
        isEliminarModelButtonEnabled: false,
        isDirty: false,
        expandGroups: true,
        isLoadingForm: true,
        isValidationFlyoutOpen: IsValidationFlyoutOpen,
        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
        showPopup: true
      );

      //Les dades per als comboboxoes relacionals del formulari
      TipusCBarresDataSource = await _facade.TipusCBarraCmbDataAsync();

      // This stays null for FormAction.None or any other unhandled action, or when an init handler
      // returns null. In that case the form closes itself instead of showing.
      CBarraModel model = null;

      //per a cada acció del formuari
      //tindrem un modes corresponent
      if (formAction == FormAction.Alta)
        model =  await InitAltaModelAsync();
      if (formAction == FormAction.Modificar)
        model = await InitModificarModelAsync(pkeys);
      if (formAction == FormAction.Clonar)
        model = await InitClonarModelAsync(pkeys);

      //si la inicialització del model s'ha realitzat correctament
      //podem cridar a la interfice de l'usuari
      if (model != null)
      {
        // The flags set by the init handler are kept, such as delete being enabled in Modificar.
        // Only the loading flag is cleared.
        EditModel = model;
        SetUIFlags(
          MostrarSortirPopupVisible,
          MostrarEliminarModelPopupVisible,
          IsEliminarModelButtonEnabled,
          IsDirty,
          ExpandGroups,
          isLoadingForm: false,
          isValidationFlyoutOpen: IsValidationFlyoutOpen,
          isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
          showPopup: _showPopupForm
        );
      }
      else
        await CloseFormAsync();

    }
    #endregion

    //------------------------------------------------
    //InitModel Handlers
    //------------------------------------------------
    #region TheInitModelHandlers
    
    async Task<CBarraModel> InitAltaModelAsync()
    {
      // For an add, the new model is built from the root article's keys. Without them the result
      // is null and InitFormAsync closes the form.
      CBarraModel model = null;
      if (RootModel != null && RootModel.PkeysDto!= null)
      {
        model = await _facade.InitAltaModelAsync(RootModel.PkeysDto);
        model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
      }

      return model;

    }

    /// <summary>
    /// Delete is enabled only for an existing record loaded here. Add and clone keep it disabled
    /// until the first successful save.
    /// </summary>
    async Task<CBarraModel> InitModificarModelAsync(
      CBarraPkeysReq pkeys
    ){

      CBarraModel model = await _facade.InitModificarModelAsync(
        pkeys.CodiEmpresa, 
        pkeys.CodiArticle, 
        pkeys.CodiCBarra
      );

      if (model != null){
        model.PropertyChanged += OnViewModelPropertyChangedEventHandler;

        //change is eliminar model button flag
        CanEliminarModel();
      }

      return model;

    }

    /// <summary>
    /// Enables the delete button and keeps every other flag at its current value.
    /// </summary>
    void CanEliminarModel()
    {
      SetUIFlags(
        MostrarSortirPopupVisible,
        MostrarEliminarModelPopupVisible,
        isEliminarModelButtonEnabled: true,
        IsDirty, 
        ExpandGroups, 
        IsLoadingForm, 
        IsValidationFlyoutOpen, 
        IsValidationFlyoutButtonVisible,
        _showPopupForm
      );
    }

    /// <summary>
    /// Clone loads the source record by its keys. The save then goes through AltaModelHandlerAsync
    /// as a new record, and delete stays disabled until that save.
    /// </summary>
    async Task<CBarraModel> InitClonarModelAsync(
      CBarraPkeysReq pkeys
    ){

      CBarraModel model = await _facade.InitClonarModelAsync(
        pkeys.CodiEmpresa, 
        pkeys.CodiArticle, 
        pkeys.CodiCBarra
      );

      if (model != null)
      {
        model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
      }
      return model;
    }

    #endregion

    //------------------------------------------------
    //Model PropertyChanged Event Handlers
    //------------------------------------------------
    #region The OnViewModelPropertyChanged Event Handler
    private async void OnViewModelPropertyChangedEventHandler(object? sender, 
      PropertyChangedEventArgs e)
    {
      // Any property change marks the form dirty and disables delete, so a record can't be deleted
      // while edits are pending. HandleValidSubmitAsync re-enables delete after a successful save.
      SetUIFlags(
        MostrarSortirPopupVisible,
        MostrarEliminarModelPopupVisible,
        isEliminarModelButtonEnabled: false,
        isDirty: true, 
        ExpandGroups, 
        IsLoadingForm,
        IsValidationFlyoutOpen,
        IsValidationFlyoutButtonVisible,
        _showPopupForm
      );

    }
    #endregion

    
    //------------------------------------------------
    //  Formulari Handlers
    //------------------------------------------------
    #region Formulari Handlers

    async Task<Result<int>> AltaModelHandlerAsync(){

      // On success the form switches to Modificar, so later saves update the inserted record
      // instead of inserting again. If no keys come back, EditModel is not reloaded.
      var response = await _facade.AltaModelAsync(EditModel);

      //Si s'ha produït cap error
      // retornem general el error amb els missatges
      if (!response.Succeeded)
        return await Result<int>.FailAsync(
          0, 
          response.Messages.FirstOrDefault()
        );

      //pasem el formulari al estat de modificar
      _formAction = FormAction.Modificar;

      //copiem les pkeys retornades pel facade
      if (response.Data.PkeysReq != null)
      {
        //i actualitzem l'state del formulari 
        //amb els valors de la nova inserció
        await RefreshModelModificatAsync(
          response.Data.PkeysReq.CodiEmpresa,
          response.Data.PkeysReq.CodiArticle,
          response.Data.PkeysReq.CodiCBarra
        );
      }

      //retornem success amb la descripció del succés
      return await Result<int>.SuccessAsync(
        1,
        response.Messages.FirstOrDefault()
      );

    }

    /// <summary>
    /// After a successful update the model is reloaded from the facade, so the form shows the
    /// stored values.
    /// </summary>
    async Task<Result<int>> ModificarModelHandlerAsync(){

      var response = await _facade.ModificarModelAsync(EditModel);

      //Si s'ha produït cap error
      // retornem general el error amb els missatges
      if (!response.Succeeded)
        return await Result<int>.FailAsync(
          0, 
          response.Messages.FirstOrDefault()
        );
      
      //actualitzem l'state del formulari 
      //amb els valors de la modificació
      await RefreshModelModificatAsync(
        EditModel.CodiEmpresa,
        EditModel.CodiArticle,
        EditModel.CodiCBarra
      );   

      //retornem success amb la descripció del succés
      return await Result<int>.SuccessAsync(
        1,
        response.Messages.FirstOrDefault()
      );

    }

    /// <summary>
    /// Replaces EditModel with a freshly loaded instance and subscribes to its PropertyChanged, so
    /// dirty tracking continues on the new instance.
    /// </summary>
    async Task RefreshModelModificatAsync(
      int codiEmpresa, 
      string codiArticle, 
      string codiCBarra
    ){
      
      EditModel = await _facade.InitModificarModelAsync(
        codiEmpresa, 
        codiArticle,
        codiCBarra
      );
      // If the facade returns null, EditModel is left null.
      if (EditModel != null){
        EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
      }
      
    }

    /// <summary>
    /// Deletes the current EditModel. The caller closes the form only when this succeeds.
    /// </summary>
    async Task<Result<int>> EliminarModelHandlerAsync(){

      var response = await _facade.EliminarModelAsync(EditModel);

      //Si s'ha produït cap error
      // retornem general el error amb els missatges
      if (!response.Succeeded)
        return await Result<int>.FailAsync(
          0, 
          response.Messages.FirstOrDefault()
        );

      //retornem la desaparició del registre
      return await Result<int>.SuccessAsync(
        1,
        response.Messages.FirstOrDefault()
      );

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
    //  PopupClosing
    //------------------------------------------------
    public async Task PopupClosingAsync(PopupClosingEventArgs args)
    {
      //Cancel·lem el tancament per defecte del popup
      args.Cancel = true;

      // The popup's own close is cancelled so pending changes can be checked first.
      // TancarFormAsync then either closes the form or shows the exit confirmation.
      await TancarFormAsync();
    }
    
    //Close Form
    async Task CloseFormAsync() 
    {
      //Aturem la càrrega i ocultem el popup
      // per a futures activacions del formulari
      SetUIFlags(
        MostrarSortirPopupVisible,
        MostrarEliminarModelPopupVisible,
        IsEliminarModelButtonEnabled,
        IsDirty, 
        ExpandGroups, 
        isLoadingForm: false,
        isValidationFlyoutOpen: IsValidationFlyoutOpen,
        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
        showPopup: false
      );
      
      //Cridem al event callback de tancar el formulari
      await OnFormIsClosing.InvokeAsync();
    }

    //------------------------------------------------
    //  Handlers del controller
    //------------------------------------------------
    #region Handlers del controller

    //Buscar trad
    public string BuscarTrad(string trad) => _trad[trad];

    //Expandir/Acollir Groups
    public void CanviarEstatGroups() => SetUIFlags(
      MostrarSortirPopupVisible,
      MostrarEliminarModelPopupVisible,
      IsEliminarModelButtonEnabled,
      IsDirty, 
      expandGroups: !ExpandGroups, 
      IsLoadingForm,
      IsValidationFlyoutOpen,
      IsValidationFlyoutButtonVisible,
      _showPopupForm
    );

    //validation flyout okeys
    public void CanviarEstatValidationFlyout() => SetUIFlags(
      MostrarSortirPopupVisible,
      MostrarEliminarModelPopupVisible,
      IsEliminarModelButtonEnabled,
      IsDirty,
      ExpandGroups, 
      IsLoadingForm,
      isValidationFlyoutOpen: !IsValidationFlyoutOpen,
      IsValidationFlyoutButtonVisible,
      _showPopupForm
    );

    //Tancar el validation flyout
    public void TancarValidationFlyout() => SetUIFlags(
      MostrarSortirPopupVisible,
      MostrarEliminarModelPopupVisible,
      IsEliminarModelButtonEnabled,
      IsDirty, 
      ExpandGroups, 
      IsLoadingForm, 
      isValidationFlyoutOpen: false,
      IsValidationFlyoutButtonVisible,
      _showPopupForm
    );

    //Validation Flyout Ok Button
    public async Task HandleValidSubmitAsync(){

      //si no hi ha canvis no cal guardar
      if (!IsDirty) return;

      //mentre ens triguen les dades deshabilitem 
      //el botó de tancar i el validation flyout
      SetUIFlags(
        MostrarSortirPopupVisible,
        MostrarEliminarModelPopupVisible,
        IsEliminarModelButtonEnabled,
        IsDirty, 
        ExpandGroups, 
        IsLoadingForm, 
        isValidationFlyoutOpen: false,
        isValidationFlyoutButtonVisible: false,
        _showPopupForm
      );

      // This default is always replaced by one of the two handlers below.
      var dbResult = new Result<int>();

      //en creació o clonació
      //cridarem al handler d'alta de registre
      if (_formAction == FormAction.Alta || _formAction == FormAction.Clonar){
        // Clonar saves as a new record, the same as Alta. Every other action, including None, goes
        // to the update handler.
        dbResult = await AltaModelHandlerAsync();
      }
      else {
        //Altrament cridem al handler de modificació de registre
        dbResult = await ModificarModelHandlerAsync();
      }

      //mostrem el toast amb el resultat de la
      //alta / modifiació de registre
      DisplayToast(dbResult);

      //si el resultat ha anat bé 
      // podem deshabilitar de nou el formulari
      if (dbResult.Succeeded)
      {
        // Only on success are the dirty flag cleared and delete re-enabled. On failure IsDirty
        // stays true so the save can be retried, while the flyout stays closed and its button
        // hidden.
        SetUIFlags(
          MostrarSortirPopupVisible,
          MostrarEliminarModelPopupVisible,
          isEliminarModelButtonEnabled: true,
          isDirty: false, 
          ExpandGroups, 
          IsLoadingForm, 
          IsValidationFlyoutOpen,
          IsValidationFlyoutButtonVisible,
          _showPopupForm
        );
      }
    }

    //Validation Flyout Reject Button
    public async Task HandleInvalidSubmitAsync(){
      //mostrem el toast amb el resultat de la
      //alta / modifiació invalida
      var result = await Result<int>.FailAsync(
        -1,
        this._trad["Registre invàlid, revisa els camps!"]
      );
      // The -1 code separates this client-side validation failure from the 0 that the facade
      // handlers return on failure. Groups then expand and the flyout button is shown, so the
      // invalid fields are visible.
      DisplayToast(result);

      //mostrem el validation flyout resum
      SetUIFlags(
        MostrarSortirPopupVisible,
        MostrarEliminarModelPopupVisible,
        IsEliminarModelButtonEnabled,
        IsDirty, 
        expandGroups: true, 
        IsLoadingForm, 
        IsValidationFlyoutOpen,
        isValidationFlyoutButtonVisible: true,
        _showPopupForm
      );
    }

    //Esborrem el CBarraModel
    public async Task EliminarModelAsync(){      
      //mostrem el popup per a comprovació de l'operació del usuari
      SetUIFlags(
        MostrarSortirPopupVisible,
        mostrarEliminarModelPopupVisible: true,
        IsEliminarModelButtonEnabled,
        IsDirty,
        ExpandGroups, 
        IsLoadingForm, 
        IsValidationFlyoutOpen,
        IsValidationFlyoutButtonVisible,
        _showPopupForm
      );

      // This only opens the confirmation popup. The deletion runs in OnAcceptEliminarModelAsync.
      await Task.CompletedTask;
    }

    //Eliminar CBarraModel Accept Popup
    public async Task OnAcceptEliminarModelAsync(){

      // If the delete fails, only the toast is shown, and both the confirmation popup and the form
      // stay open.
      var result = await EliminarModelHandlerAsync();
      
      //mostrem el missatge de toast amb el resultat de l'operació
      DisplayToast(result);

      //si l'eliminació s'ha realitat correctament
      if (result.Succeeded) {
        
        //Ocultem el popup de comprovació de l'eliminació
        SetUIFlags(
          MostrarSortirPopupVisible, 
          mostrarEliminarModelPopupVisible: false,
          IsEliminarModelButtonEnabled,
          IsDirty,
          ExpandGroups, 
          IsLoadingForm, 
          IsValidationFlyoutOpen,
          IsValidationFlyoutButtonVisible,
          _showPopupForm
        );

        //provem de tancar el formulari
        await CloseFormAsync();

      }

    }

    //Eliminar CBarraModel Reject Popup
    public async Task OnRejectEliminarModelAsync(){

      SetUIFlags(
        MostrarSortirPopupVisible,
        mostrarEliminarModelPopupVisible: false,
        IsEliminarModelButtonEnabled,
        IsDirty,
        ExpandGroups, 
        IsLoadingForm, 
        IsValidationFlyoutOpen,
        IsValidationFlyoutButtonVisible,
        _showPopupForm
      );

      await Task.CompletedTask;

    }

    //Tancar el formulari i comprovem que no hi hagi canvis pendents
    public async Task TancarFormAsync()
    {
      //Si el formulari és pendent de guardar
      // la sortida del formulari la cedim al SortirForm popup
      if (IsDirty){

        // With unsaved changes, closing is handed to the exit confirmation popup.
        // OnAcceptTancarAsync then closes without saving, and OnRejectTancarAsync hides the popup
        // and keeps the edits.
        SetUIFlags(
          mostrarSortirPopupVisible: true,
          MostrarEliminarModelPopupVisible,
          IsEliminarModelButtonEnabled,
          IsDirty,
          ExpandGroups,
          IsLoadingForm, 
          IsValidationFlyoutOpen,
          IsValidationFlyoutButtonVisible, 
          _showPopupForm
        );

        await Task.CompletedTask;

      }
      else {
        //Altresment tanquem el formulari
        await CloseFormAsync();
      }

    }

    //SortirForm Accept Button
    public async Task OnAcceptTancarAsync(){

      //fem la sortida del formulari
      await CloseFormAsync();

    }

    //SortirForm Cancelar Button
    public async Task OnRejectTancarAsync(){
      //Cancel·lem la sortida del formulari
      SetUIFlags(
        mostrarSortirPopupVisible: false,
        MostrarEliminarModelPopupVisible,
        IsEliminarModelButtonEnabled,
        IsDirty, 
        ExpandGroups, 
        IsLoadingForm, 
        IsValidationFlyoutOpen,
        IsValidationFlyoutButtonVisible, 
        _showPopupForm
      );

      await Task.CompletedTask;
    }

    //Handler del combobox de TipusCBarra
    public async Task OnSelectedTipusCBarraEventHandlerAsync(
      TipusCBarraMinimalRes selectedTipusCBarra
    )
    {
      // A cleared combo selection leaves the model's CodiTipusCBarra unchanged.
      if (selectedTipusCBarra  == null) return;
      EditModel.CodiTipusCBarra = selectedTipusCBarra.CodiTipusCBarra;

      await Task.CompletedTask;
    }

    //Handler per a cas que seleccionem el combobox de TipusCBarra
    public async Task OnDropDownTipusCBarraVisibleChangedAsync(bool value)
    {
      if (value)
      {
        // The combo list is reloaded each time the dropdown opens, not only once in InitFormAsync.
        TipusCBarresDataSource =  
          await _facade.TipusCBarraCmbDataAsync();
      }
    }
    
    #endregion
    
    //------------------------------------------------
    //  IDispose
    //------------------------------------------------
    #region Dispose
    bool _disposed = false;

    ~CBarraFormController() 
    { 
      Dispose(disposing: false);
    }

    /// <summary>
    /// Standard dispose pattern. The finalizer path skips managed cleanup, and _disposed makes
    /// repeated calls no-ops.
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
          if (EditModel != null)
          {
            // Detaches the handler from the current EditModel only.
            EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
          }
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
