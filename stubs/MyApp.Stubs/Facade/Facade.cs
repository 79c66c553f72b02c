// Stand-in for the ERP framework's facade layer MyApp.Facade.UI (not available here).
using System.Reflection;
using Autofac;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;

namespace MyApp.Facade.UI.Abstractions.Infrastructure
{
  public interface IFacade { }

  public interface IAltaFormFacade<TRes, TModel>
  {
    Task<Result<TRes>> AltaModelAsync(TModel model);
  }

  public interface IModificarFormFacade<TRes, TModel>
  {
    Task<Result<TRes>> ModificarModelAsync(TModel model);
  }

  public interface IEliminarFormFacade<TRes, TModel>
  {
    Task<Result<TRes>> EliminarModelAsync(TModel model);
  }
}

namespace MyApp.Facade.UI
{
  /// <summary>Base of the plug-in's facades: gives them the session of the signed-in user.</summary>
  public abstract class BaseFacade : MyApp.Facade.UI.Abstractions.Infrastructure.IFacade, IDisposable
  {
    protected readonly IServiceProvider provider;
    protected readonly IHttpContextAccessor httpContextAccessor;
    protected readonly SessioDto sessioDto;

    protected BaseFacade(IServiceProvider provider, IHttpContextAccessor httpContextAccessor, ISessioInfoService sessioInfoService)
    {
      this.provider = provider;
      this.httpContextAccessor = httpContextAccessor;
      sessioDto = sessioInfoService?.GetSessioInfo() ?? new SessioDto();
    }

    public void Dispose() { }
  }
}

namespace MyApp.Facade.UI.Infrastructure.DependencyInjection
{
  public static class FacadeRegistrationExtensions
  {
    /// <summary>Registers every facade class of the assemblies as its interfaces.</summary>
    public static ContainerBuilder AddFacade(this ContainerBuilder builder, params Assembly[] assemblies)
    {
      builder.RegisterAssemblyTypes(assemblies.Distinct().ToArray())
        .Where(t => t.IsClass && !t.IsAbstract && typeof(MyApp.Facade.UI.Abstractions.Infrastructure.IFacade).IsAssignableFrom(t))
        .AsImplementedInterfaces()
        .InstancePerDependency();
      return builder;
    }
  }
}
