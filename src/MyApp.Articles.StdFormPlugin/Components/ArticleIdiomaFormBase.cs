using Microsoft.AspNetCore.Components;
using MyApp.Articles.StdFormPlugin.Controllers;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.Articles.StdFormPlugin.Components;

/// <summary>
/// Holds the injected controller and the parameters passed by the grid; the controller does all
/// loading.
/// </summary>
public class ArticleIdiomaFormBase : ComponentBase, IDisposable
{
    #region Injects

    [Inject]
    public IArticleIdiomaFormController Controller { get; set; } = default!;

    #endregion


    #region Parameters

    [Parameter]
    public ArticleRootModel RootModel { get; set; } = default!;
    [Parameter]
    public FormAction PopupFormAction { get; set; }
    [Parameter]
    public ArticleIdiomaPkeysReq ArticleIdiomaPkeys { get; set; } = default!;

    [Parameter]
    public EventCallback OnFormIsClosing { get; set; }

    #endregion

    #region Init Methods

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Without a RootModel there is no subscription and no init, so EditModel stays as the
        // controller has it and the form may render only the style.
        if (Controller != null && RootModel != null)
        {
            // Subscribed before InitFormAsync, so state changes raised during init already
            // re-render this component. The handler is removed in Dispose so the controller does
            // not keep a reference to this instance.
            Controller.OnFormStateChanged += StateHasChanged;
            await Controller.InitFormAsync(RootModel, PopupFormAction, ArticleIdiomaPkeys, OnFormIsClosing);
        }
    }
    #endregion

    #region Dispose ----------------------------------------------------------------------------
    private bool _disposed = false;

    /// <summary>
    /// Destructor for the component.
    /// </summary>
    ~ArticleIdiomaFormBase()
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
                if (Controller != null)
                    Controller.OnFormStateChanged -= StateHasChanged;
            }

            // Set after the first pass, so repeated Dispose calls unsubscribe only once.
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
