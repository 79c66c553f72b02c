using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Articles.StdFormPlugin.Pages;
using MyApp.Common.Services;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>bUnit context whose services are the host's Autofac container (seeded database), as the host builds it.</summary>
public abstract class UiTest : BunitContext
{
  protected UiTest(Action<ContainerBuilder> configure = null)
  {
    Host = new TestHost(buildContainer: false).Seed();
    Services.UseServiceProviderFactory(new AutofacServiceProviderFactory(builder =>
    {
      Host.Configure(builder);
      configure?.Invoke(builder);
    }));
    JSInterop.Mode = JSRuntimeMode.Loose;
  }

  protected TestHost Host { get; }

  protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

  /// <summary>Opens the article page at an article's address, as the router does, and waits until the form shows it.</summary>
  protected IRenderedComponent<ArticleFormView> OpenArticle(string codi)
  {
    var id = Host.Article(codi).Id;
    Navigation.NavigateTo($"/article_form/{id}");
    var page = Render<ArticleFormView>(p => p.Add(v => v.Id, id));
    page.WaitForAssertion(() => Assert.Equal(codi, page.Find("input[name=codi_textbox]").GetAttribute("value")));
    return page;
  }

  protected IReadOnlyList<(string Message, AdsToastLevel Level)> Toasts => Services.GetRequiredService<IAdsToastService>().Toasts;

  protected override void Dispose(bool disposing)
  {
    base.Dispose(disposing);
    if (disposing) Host.Dispose();
  }
}
