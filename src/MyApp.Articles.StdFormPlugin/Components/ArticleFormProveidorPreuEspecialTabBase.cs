using Microsoft.AspNetCore.Components;
using MyApp.CommonPlugin;
using MyApp.FormTabPlugin.Abstractions;

namespace MyApp.Articles.StdFormPlugin.Components;

/// <summary>
/// Hosts a tab whose content comes from an IArticleProveidorPreuEspecialFormTabPlugin.
/// </summary>
public class ArticleFormProveidorPreuEspecialTabBase : ComponentBase, IDisposable
{
    #region Injects
    [Inject]
    public GenericPluginProvider<IArticleProveidorPreuEspecialFormTabPlugin> ArticleFormTabPluginProvider { get; set; } = default!;
    #endregion


    #region Parameters

    [Parameter]
    public Guid Id { get; set; }

    #endregion

    #region Properties

    private IArticleProveidorPreuEspecialFormTabPlugin _articleFormTabPlugin { get; set; } = default!;

    public RenderFragment RenderFragment { get; set; } = default!;

    #endregion

    #region Init Method


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // With no provider or no plugin, RenderFragment stays null and the tab renders empty.
        if (ArticleFormTabPluginProvider != null && ArticleFormTabPluginProvider.GetPlugins().Any())
        {
            // Only the first registered plugin is used. Any others are ignored.
            _articleFormTabPlugin = ArticleFormTabPluginProvider.GetPlugins().First();
            var result = await _articleFormTabPlugin.GetProveidorPreuEspecialTabItemsAsync(Id);
            // Only the first returned fragment is shown. An empty result leaves RenderFragment
            // null.
            if (result.Any()) RenderFragment = result.First();
        }
    }
    #endregion

    #region Dispose ----------------------------------------------------------------------------
    private bool _disposed = false;

    /// <summary>
    /// Destructor for the component.
    /// </summary>
    ~ArticleFormProveidorPreuEspecialTabBase()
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
        // The flag makes repeated Dispose calls do nothing.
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
