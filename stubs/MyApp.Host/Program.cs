// Stands in for the ERP host (not available here): loads the plug-in into an Autofac container, signs a local
// user in, seeds a SQLite file and serves the plug-in's pages interactively.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using MyApp.Articles.StdFormPlugin;
using MyApp.Host;
using MyApp.Host.Components;
using MyApp.NavigationPlugin.Abstractions;
using MyAppExt.Db.Contexts;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets(); // blazor.web.js from the build output in any environment
builder.Logging.ClearProviders(); // HostModule brings the host's console logger
builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>(container =>
{
  container.RegisterModule(new HostModule(builder.Configuration.GetConnectionString("Erp"), builder.Configuration.GetValue<int>("CodiEmpresa")));
  container.RegisterModule(new PluginModule());
  container.RegisterType<ArticleFormNavigationPlugin>().As<INavigationPlugin>().SingleInstance();
});
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthentication(LocalSignIn.SchemeName).AddScheme<AuthenticationSchemeOptions, LocalSignIn>(LocalSignIn.SchemeName, null);
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();

var app = builder.Build();
using (var db = app.Services.GetRequiredService<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContext())
  SeedData.EnsureSeeded(db, builder.Configuration.GetValue<int>("CodiEmpresa"));

app.UseStaticFiles();
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapGet("/", () => Results.Redirect("/articles"));
app.MapRazorComponents<App>().AddInteractiveServerRenderMode().AddAdditionalAssemblies(typeof(PluginModule).Assembly);
app.Run();

/// <summary>Sign-in stand-in: every request is the local user of the settings, in the role of the settings.</summary>
sealed class LocalSignIn(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IConfiguration config)
  : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
  public const string SchemeName = "LocalUser";

  protected override Task<AuthenticateResult> HandleAuthenticateAsync()
  {
    var identity = new ClaimsIdentity([new Claim(ClaimTypes.Name, config["LocalUser:Name"]), new Claim(ClaimTypes.Role, config["LocalUser:Role"])], SchemeName);
    return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName)));
  }
}
