using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Common.Services;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>bUnit context whose services come from the host's container (seeded), with bUnit's NavigationManager.</summary>
public abstract class UiTest : BunitContext
{
  protected UiTest(Action<ContainerBuilder> configure = null)
  {
    Host = new TestHost(builder =>
    {
      builder.Register(_ => Services.GetRequiredService<NavigationManager>()).As<NavigationManager>().ExternallyOwned();
      configure?.Invoke(builder);
    }).Seed();
    Services.AddFallbackServiceProvider(new AutofacServiceProvider(Host.Container));
    JSInterop.Mode = JSRuntimeMode.Loose;
  }

  protected TestHost Host { get; }

  protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

  protected IReadOnlyList<(string Message, AdsToastLevel Level)> Toasts => Host.Get<IAdsToastService>().Toasts;

  protected override void Dispose(bool disposing)
  {
    base.Dispose(disposing);
    if (disposing) Host.Dispose();
  }
}
