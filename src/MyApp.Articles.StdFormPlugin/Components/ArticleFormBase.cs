using Microsoft.AspNetCore.Components;
using MyApp.Articles.StdFormPlugin.Controllers;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using DevExpress.Blazor;

namespace MyApp.Articles.StdFormPlugin.Components;

/// <summary>
/// Base for the article form page. It checks the session before the controller initializes the
/// form.
/// </summary>
public class ArticleFormBase : ComponentBase, IDisposable
{
    #region Injects

    [Inject]
    public IArticleFormController Controller { get; set; } = default!;

    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;

    #endregion

    #region Parameters

    [Parameter]
    public FormAction FormAction { get; set; }
    [Parameter]
    public Guid Id { get; set; }


    #endregion


    #region Properties

    public IList<DxButton> ButtonSlot1 { get; set; } = default!;
    public IList<DxButton> ButtonSlot2 { get; set; } = default!;


    #endregion

    #region Init Methods

    /// <summary>
    /// Guid.Empty means no existing record, so only a real Id is checked against the session.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        if (Controller != null)
        {
            if (Id != Guid.Empty)
            {
                var isValidSessioModel = await Controller.ValidaRegistreExisteixPerSessioAsync(Id);
                if (!isValidSessioModel)
                {
                    // An expired session goes to the notice page without a forced reload or
                    // history replacement. Returning skips InitFormAsync.
                    NavigationManager?.NavigateTo($"/avis/{AdsAvisosEnum.SessioModelExpirat}", false, false);
                    return;
                }
            }

            // Runs for new records and for valid existing ones alike.
            await Controller.InitFormAsync(FormAction, Id);
        }
    }
    #endregion

    #region Dispose ----------------------------------------------------------------------------
    private bool _disposed = false;

    /// <summary>
    /// Destructor for the component.
    /// </summary>
    ~ArticleFormBase()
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
        // The flag makes repeated Dispose calls, or a later finalizer run, do nothing.
        if (!_disposed)
        {
            if (disposing)
            {
                // Dispose managed resources here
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
