// Stand-in for the ERP host's own registrations (the host is not available here): what the host adds to the
// container besides a plug-in's PluginModule. Used by the stand-in host program and by the tests.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Articles.StdSharedPlugin.State;
using MyApp.CommonPlugin;
using MyApp.Common.Services;
using MyAppExt.Db.Contexts;

namespace MyApp.Host;

public class HostModule : Module
{
  private readonly string _connectionString;
  private readonly int _codiEmpresa;

  /// <param name="connectionString">SQLite connection string of the ERP database.</param>
  /// <param name="codiEmpresa">The company of the signed-in session.</param>
  public HostModule(string connectionString, int codiEmpresa)
  {
    _connectionString = connectionString;
    _codiEmpresa = codiEmpresa;
  }

  protected override void Load(ContainerBuilder builder)
  {
    var services = new ServiceCollection();
    services.AddDbContextFactory<ExtendedAppDbContext>(options => options.UseSqlite(_connectionString, o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery)));
    services.AddLocalization();
    services.AddLogging(logging => logging.AddConsole().SetMinimumLevel(LogLevel.Warning));
    services.AddHttpContextAccessor();
    builder.Populate(services);

    builder.Register(_ => new SessioInfoService(_codiEmpresa)).As<ISessioInfoService>().SingleInstance();
    builder.RegisterType<AdsToastService>().As<IAdsToastService>().InstancePerLifetimeScope();
    builder.RegisterType<ArticleGridPageState>().As<IArticleGridPageState>().InstancePerLifetimeScope();
    builder.RegisterGeneric(typeof(GenericPluginProvider<>)).AsSelf().InstancePerDependency();
    builder.RegisterAssemblyTypes(ThisAssembly)
      .Where(t => t.Name.EndsWith("Svc") && t.IsClass && !t.IsAbstract)
      .AsImplementedInterfaces()
      .InstancePerDependency();
    builder.RegisterAutoMapper(ThisAssembly);
  }
}
