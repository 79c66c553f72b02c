/*
 * Gives each test its own in-memory SQLite database, reached by the services and the test through
 * one connection string, plus the Autofac container the host builds on it from HostModule and
 * PluginModule. The constructor opens a connection that keeps the database alive, creates the
 * schema and, unless another provider builds the container, builds it. Seed then adds master data
 * and two articles. NewDb and Article open their own contexts on the same database, so a test
 * reads what the services stored.
 */
using Autofac;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using MyApp.Articles.StdFormPlugin;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyApp.Host;
using MyAppExt.Db.Contexts;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The host's container (HostModule + PluginModule) on a fresh in-memory SQLite database.</summary>
public sealed class TestHost : IDisposable
{
  public const int Empresa = 1;
  /// <summary>
  /// A shared-cache in-memory SQLite database exists only while some connection to it is open; this
  /// one stays open until Dispose.
  /// </summary>
  private readonly SqliteConnection _keepAlive;

  /// <summary>
  /// A new GUID per host gives each test a separate database.
  /// </summary>
  private readonly string _connectionString = $"Data Source=file:{Guid.NewGuid():N}?mode=memory&cache=shared";

  /// <param name="buildContainer">False when another provider (bUnit's) builds the container through <see cref="Configure"/>.</param>
  public TestHost(bool buildContainer = true)
  {
    _keepAlive = new SqliteConnection(_connectionString);
    _keepAlive.Open();
    using var db = NewDb();
    db.Database.EnsureCreated();
    // Without building, Container stays null, so Get cannot be used; Dispose allows for that.
    if (!buildContainer) return;
    var builder = new ContainerBuilder();
    Configure(builder);
    Container = builder.Build();
  }

  public IContainer Container { get; }

  /// <summary>What the host registers: its own module and the plug-in's.</summary>
  public void Configure(ContainerBuilder builder)
  {
    // The host module gets the same connection string and company, so resolved services work on
    // this database.
    builder.RegisterModule(new HostModule(_connectionString, Empresa));
    builder.RegisterModule(new PluginModule());
  }

  public T Get<T>() => Container.Resolve<T>();

  public ExtendedAppDbContext NewDb() => new(new DbContextOptionsBuilder<ExtendedAppDbContext>().UseSqlite(_connectionString).Options);

  /// <summary>Master data and two articles: A1 (barcodes, stock in two warehouses, two languages) and A2 (one row of each).</summary>
  public TestHost Seed()
  {
    using var db = NewDb();
    db.AddRange(new UnitatArticle("UN", "Unitats"), new TipusIva(1, "General 21%"), new TipusArticle("MER", "Mercaderia"),
      new Proveidor(Empresa, 10, "Proveïdor Deu"), new Compte(Empresa, "600000", "Compres"), new Compte(Empresa, "700000", "Vendes"),
      new Familia(Empresa, "FAM", "Família", "600000", "700000"), new TipusCBarra(1, "EAN13"), new TipusCBarra(2, "Intern"),
      new Magatzem(Empresa, 1, "Central"), new Magatzem(Empresa, 2, "Botiga"), new Idioma("ca", "Català"), new Idioma("es", "Castellà"));
    // The master data is saved on its own, before the articles that refer to its codes.
    db.SaveChanges();
    var a1 = NewArticle("A1", "Cargol");
    // Rows are added in descending key order, so the ascending lists the tests expect come from
    // the queries' sorting.
    a1.AfegirCBarra(Guid.NewGuid(), "8400000000002", 1);
    a1.AfegirCBarra(Guid.NewGuid(), "8400000000001", 2);
    a1.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), Empresa, "A1", 2, 5, 1, 9, "B-2"));
    a1.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), Empresa, "A1", 1, 7, 2, 20, "A-1"));
    a1.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), Empresa, "A1", "es", "Tornillo"));
    a1.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), Empresa, "A1", "ca", "Cargol"));
    var a2 = NewArticle("A2", "Femella");
    a2.AfegirCBarra(Guid.NewGuid(), "8400000000009", 1);
    a2.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), Empresa, "A2", 1, 3, 0, 5, "A-2"));
    a2.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), Empresa, "A2", "ca", "Femella"));
    db.AddRange(a1, a2);
    // A1's last cost price is set through its tracked entry after AddRange, before the save.
    db.Entry(a1).Property(a => a.UltimPreuCost).CurrentValue = 12.5m;
    db.SaveChanges();
    return this;
  }

  /// <summary>
  /// Uses the seeded codes for unit, family, IVA type, provider, article type and both accounts.
  /// </summary>
  public static Article NewArticle(string codi, string nom) => new(Guid.NewGuid(), Empresa, codi, nom, nom, "UN", "FAM", 1, 10,
    SNEnum.Si, 1, 2, 1, "MER", TipusSerialEnum.Normal, DisponibilitatEnum.D, "", false, "600000", "700000", true,
    TipusEscandallEnum.Mercaderies);

  public Article Article(string codi)
  {
    using var db = NewDb();
    // Untracked and read from its own context, so it shows what is stored now; null when there is
    // no such article.
    return db.Articles.AsNoTracking().SingleOrDefault(a => a.CodiEmpresa == Empresa && a.CodiArticle == codi);
  }

  public void Dispose()
  {
    Container?.Dispose();
    // Closing the last connection drops the in-memory database.
    _keepAlive.Dispose();
  }
}
