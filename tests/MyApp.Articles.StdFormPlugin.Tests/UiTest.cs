using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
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

  protected IReadOnlyList<(string Message, AdsToastLevel Level)> Toasts => Services.GetRequiredService<IAdsToastService>().Toasts;

  protected override void Dispose(bool disposing)
  {
    base.Dispose(disposing);
    if (disposing) Host.Dispose();
  }
}
