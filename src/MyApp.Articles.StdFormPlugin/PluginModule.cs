/*
 * Registers this plugin's services with an Autofac container when the module is loaded. Load runs
 * six registration helpers in turn. Validators and controllers are mapped by hand from a concrete
 * type to an interface, and each resolution creates a new instance. The facade, AutoMapper maps,
 * the generic service module and MediatR handlers are found by handing this plugin's own assembly
 * to each library. The helpers keep no state of their own and only add registrations to the
 * builder they are given.
 */
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using FluentValidation;
using MediatR;
using MediatR.Extensions.Autofac.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using MyApp.Articles.StdFormPlugin.Controllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Validators.Articles;
using MyApp.Articles.StdFormPlugin.Validators.CBarres;
using MyApp.Articles.StdFormPlugin.Validators.ExistenciaMagatzems;
using MyApp.Articles.StdFormPlugin.Validators.ArticleIdiomes;
using MyApp.Facade.UI.Infrastructure.DependencyInjection;
using MyApp.CompositionRoot.DependencyInjection;
using MyAppExt.Db.Contexts;

namespace MyApp.Articles.StdFormPlugin;

public sealed class PluginModule : Module
{
  /// <summary>
  /// Autofac calls this when the module is registered on a container builder, so every registration
  /// here is in place before the container is built.
  /// </summary>
  protected override void Load( ContainerBuilder builder )
  {
    RegisterValidators( builder );
    RegisterControllers( builder );
    RegisterFacade( builder );
    RegisterAutoMapper( builder );
    RegisterDotnetsvcsModules( builder );
    RegisterMediatR( builder );
  }

  /// <summary>
  /// Each validator is registered under the closed IValidator&lt;T&gt; for the model or request it
  /// checks, so a request for IValidator&lt;AltaCBarraReq&gt; yields AltaCBarraReqValidator.
  /// InstancePerDependency gives every resolution its own validator instance.
  /// </summary>
  private void RegisterValidators( ContainerBuilder builder )
  {
    builder.RegisterType<ArticleModelValidator>()
      .As<IValidator<ArticleModel>>()
      .InstancePerDependency();

    builder.RegisterType<AltaArticleReqValidator>()
      .As<IValidator<AltaArticleReq>>()
      .InstancePerDependency();

    builder.RegisterType<ModificarArticleReqValidator>()
      .As<IValidator<ModificarArticleReq>>()
      .InstancePerDependency();

    builder.RegisterType<EliminarArticleReqValidator>()
      .As<IValidator<EliminarArticleReq>>()
      .InstancePerDependency();

    builder.RegisterType<CBarraModelValidator>()
      .As<IValidator<CBarraModel>>()
      .InstancePerDependency();

    builder.RegisterType<AltaCBarraReqValidator>()
      .As<IValidator<AltaCBarraReq>>()
      .InstancePerDependency();

    builder.RegisterType<ModificarCBarraReqValidator>()
      .As<IValidator<ModificarCBarraReq>>()
      .InstancePerDependency();

    builder.RegisterType<EliminarCBarraReqValidator>()
      .As<IValidator<EliminarCBarraReq>>()
      .InstancePerDependency();

    builder.RegisterType<ExistenciaMagatzemModelValidator>()
      .As<IValidator<ExistenciaMagatzemModel>>()
      .InstancePerDependency();

    builder.RegisterType<ModificarExistenciaMagatzemReqValidator>()
      .As<IValidator<ModificarExistenciaMagatzemReq>>()
      .InstancePerDependency();

    builder.RegisterType<ArticleIdiomaModelValidator>()
      .As<IValidator<ArticleIdiomaModel>>()
      .InstancePerDependency();

    builder.RegisterType<ModificarArticleIdiomaReqValidator>()
      .As<IValidator<ModificarArticleIdiomaReq>>()
      .InstancePerDependency();
  }

  /// <summary>
  /// Controllers are exposed only through their interfaces, so resolving a concrete controller
  /// class directly fails. Each request for an interface gets a new controller.
  /// </summary>
  private void RegisterControllers( ContainerBuilder builder )
  {
    builder.RegisterType<ArticleFormController>()
      .As<IArticleFormController>()
      .InstancePerDependency();

    builder.RegisterType<CBarraGridController>()
      .As<ICBarraGridController>()
      .InstancePerDependency();

    builder.RegisterType<CBarraFormController>()
      .As<ICBarraFormController>()
      .InstancePerDependency();

    builder.RegisterType<ExistenciaMagatzemGridController>()
      .As<IExistenciaMagatzemGridController>()
      .InstancePerDependency();

    builder.RegisterType<ExistenciaMagatzemFormController>()
      .As<IExistenciaMagatzemFormController>()
      .InstancePerDependency();

    builder.RegisterType<ArticleIdiomaGridController>()
      .As<IArticleIdiomaGridController>()
      .InstancePerDependency();

    builder.RegisterType<ArticleIdiomaFormController>()
      .As<IArticleIdiomaFormController>()
      .InstancePerDependency();
  }

  private void RegisterFacade( ContainerBuilder builder )
  {
    // Both assembly arguments of the facade extension receive this plugin's assembly, which
    // Autofac's ThisAssembly resolves from the module's own type.
    builder.AddFacade( ThisAssembly, ThisAssembly );
  }

  private void RegisterAutoMapper( ContainerBuilder builder )
  {
    // Scans this assembly for AutoMapper profiles. Because isAttributeMapping is false, maps
    // declared through attributes on types are not picked up.
    builder.RegisterAutoMapper( ThisAssembly, isAttributeMapping: false );
  }

  private void RegisterDotnetsvcsModules( ContainerBuilder builder )
  {
    // The generic module is closed over ExtendedAppDbContext and is given this assembly in both of
    // its positions.
    builder.RegisterModule( new DotnetsvcsModule<ExtendedAppDbContext>( ThisAssembly, ThisAssembly ) );
  }

  private void RegisterMediatR( ContainerBuilder builder )
  {
    // MediatR handlers are taken from this assembly. WithAllOpenGenericHandlerTypesRegistered also
    // registers generic handler definitions, so one generic handler can serve each closed request
    // type that fits it.
    var configuration = MediatRConfigurationBuilder
      .Create( ThisAssembly )
      .WithAllOpenGenericHandlerTypesRegistered()
      .Build();
    builder.RegisterMediatR( configuration );
  }
}
