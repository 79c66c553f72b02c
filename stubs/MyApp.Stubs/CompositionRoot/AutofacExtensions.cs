// Stand-in for the Autofac extension packages MediatR.Extensions.Autofac.DependencyInjection and
// AutoMapper.Contrib.Autofac.DependencyInjection (not served): they hand on to MediatR's and AutoMapper's own registration.
using System.Reflection;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace MediatR.Extensions.Autofac.DependencyInjection.Builder
{
  public class MediatRConfiguration
  {
    public Assembly[] Assemblies { get; init; } = [];
    public bool RegisterOpenGenericHandlers { get; init; }
  }

  public class MediatRConfigurationBuilder
  {
    private readonly Assembly[] _assemblies;
    private bool _openGenericHandlers;

    private MediatRConfigurationBuilder(Assembly[] assemblies) => _assemblies = assemblies;

    public static MediatRConfigurationBuilder Create(params Assembly[] assemblies) => new(assemblies);

    public MediatRConfigurationBuilder WithAllOpenGenericHandlerTypesRegistered()
    {
      _openGenericHandlers = true;
      return this;
    }

    public MediatRConfiguration Build() => new() { Assemblies = _assemblies, RegisterOpenGenericHandlers = _openGenericHandlers };
  }
}

namespace MediatR.Extensions.Autofac.DependencyInjection
{
  public static class MediatRAutofacExtensions
  {
    public static ContainerBuilder RegisterMediatR(this ContainerBuilder builder, MediatRConfiguration configuration)
    {
      var services = new ServiceCollection();
      services.AddMediatR(cfg =>
      {
        cfg.RegisterServicesFromAssemblies(configuration.Assemblies);
        cfg.RegisterGenericHandlers = configuration.RegisterOpenGenericHandlers;
      });
      builder.Populate(services);
      return builder;
    }
  }
}

namespace AutoMapper.Contrib.Autofac.DependencyInjection
{
  public static class AutoMapperAutofacExtensions
  {
    /// <summary>Adds the profiles of the assemblies; every call adds to the same mapper configuration.</summary>
    public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, Assembly assembly, bool isAttributeMapping = false)
    {
      var services = new ServiceCollection();
      services.AddAutoMapper(cfg => { }, assembly);
      builder.Populate(services);
      return builder;
    }
  }
}
