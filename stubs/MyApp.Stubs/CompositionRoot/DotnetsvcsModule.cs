// Stand-in for the ERP's MyApp.CompositionRoot Dotnetsvcs module (not available here).
using System.Reflection;
using Autofac;
using Dotnetsvcs.DbCtx;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace MyApp.CompositionRoot.DependencyInjection;

/// <summary>Registers the context wrapper factory for <typeparamref name="TDbContext"/>, the projection
/// factory and the projections of the given assemblies (as their interfaces).</summary>
public class DotnetsvcsModule<TDbContext> : Autofac.Module where TDbContext : DbContext
{
  private readonly Assembly[] _assemblies;

  public DotnetsvcsModule(params Assembly[] assemblies) => _assemblies = assemblies.Distinct().ToArray();

  protected override void Load(ContainerBuilder builder)
  {
    builder.RegisterType<DbCtxWrapperFactory<TDbContext>>().As<IDbCtxWrapperFactory>().InstancePerDependency();
    builder.RegisterGeneric(typeof(ProjectionFactory<>)).As(typeof(IProjectionFactory<>)).InstancePerDependency();
    builder.RegisterAssemblyTypes(_assemblies)
      .Where(t => t.Name.EndsWith("Proj"))
      .AsImplementedInterfaces()
      .InstancePerDependency();
  }
}
