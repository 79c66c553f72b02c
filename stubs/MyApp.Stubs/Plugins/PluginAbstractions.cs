// Stand-in for the ERP host's plug-in abstractions (MyApp.CommonPlugin, MyApp.FormTabPlugin, MyApp.NavigationPlugin; not available here).
using Autofac;
using Microsoft.AspNetCore.Components;

namespace MyApp.CommonPlugin
{
  /// <summary>Hands out every plug-in the host registered as <typeparamref name="T"/>.</summary>
  public class GenericPluginProvider<T>
  {
    private readonly ILifetimeScope _scope;

    public GenericPluginProvider(ILifetimeScope scope) => _scope = scope;

    public IEnumerable<T> GetPlugins() => _scope.Resolve<IEnumerable<T>>();
  }
}

namespace MyApp.FormTabPlugin.Abstractions
{
  public interface IArticleTarifaFormTabPlugin
  {
    Task<IEnumerable<RenderFragment>> GetTarifaTabItemsAsync(Guid id);
  }

  public interface IArticleClientPreuEspecialFormTabPlugin
  {
    Task<IEnumerable<RenderFragment>> GetClientPreuEspecialTabItemsAsync(Guid id);
  }

  public interface IArticleProveidorPreuEspecialFormTabPlugin
  {
    Task<IEnumerable<RenderFragment>> GetProveidorPreuEspecialTabItemsAsync(Guid id);
  }
}

namespace MyApp.NavigationPlugin.Abstractions
{
  public record NavigationItem(string Group, int Order, string Text, string Url, string IconCssClass);

  public interface INavigationPlugin
  {
    Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync();
  }
}
