/*
 * Checks that each price tab of the article form renders what its tab plug-in returns. PriceTabs
 * is registered in the test container under all three tab interfaces. The test opens article A1,
 * clicks each tab by its caption, and waits until the plug-in's fragment reads its word and A1's
 * Id, which shows the form passes the article's Id to the plug-in.
 */
using Autofac;
using Bunit;
using Microsoft.AspNetCore.Components;
using MyApp.FormTabPlugin.Abstractions;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The price tabs show what the tab plug-ins of other modules return for the article.</summary>
public class ArticleFormTabPluginTests() : UiTest(builder => builder.RegisterType<PriceTabs>().AsImplementedInterfaces())
{
  /// <summary>A tab plug-in as another module would supply it.</summary>
  private class PriceTabs : IArticleTarifaFormTabPlugin, IArticleClientPreuEspecialFormTabPlugin, IArticleProveidorPreuEspecialFormTabPlugin
  {
    /// <summary>
    /// Builds one fragment, a paragraph with class tab-plugin that the test can find; e.g.
    /// Tab("clients", id) renders "clients " followed by the id.
    /// </summary>
    private static Task<IEnumerable<RenderFragment>> Tab(string name, Guid id) =>
      Task.FromResult<IEnumerable<RenderFragment>>([b => b.AddMarkupContent(0, $"<p class='tab-plugin'>{name} {id}</p>")]);

    public Task<IEnumerable<RenderFragment>> GetTarifaTabItemsAsync(Guid id) => Tab("tarifes", id);
    public Task<IEnumerable<RenderFragment>> GetClientPreuEspecialTabItemsAsync(Guid id) => Tab("clients", id);
    public Task<IEnumerable<RenderFragment>> GetProveidorPreuEspecialTabItemsAsync(Guid id) => Tab("proveïdors", id);
  }

  [Fact]
  public void Each_price_tab_shows_the_fragment_its_plugin_returns_for_the_article()
  {
    var a1 = Host.Article("A1");
    var page = OpenArticle("A1");

    foreach (var (tab, name) in new[] { ("Preus tarifes", "tarifes"), ("Preus clients", "clients"), ("Preus proveïdors", "proveïdors") })
    {
      page.FindAll("[role=tab]").First(t => t.TextContent == tab).Click();
      page.WaitForAssertion(() => Assert.Equal($"{name} {a1.Id}", page.Find(".tab-plugin").TextContent));
    }
  }
}
