// Stands in for the ERP host's database (not available here): creates the SQLite file and seeds, only when empty,
// a company's master data and two articles.
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.Host;

public static class SeedData
{
  public static void EnsureSeeded(ExtendedAppDbContext db, int e)
  {
    db.Database.EnsureCreated();
    if (db.UnitatsArticle.Any()) return;
    db.AddRange(new UnitatArticle("UN", "Unitats"), new UnitatArticle("KG", "Quilograms"), new UnitatArticle("CX", "Caixes"),
      new Compte(e, "600000001", "Compres de mercaderies"), new Compte(e, "600000002", "Compres de ferreteria"),
      new Compte(e, "700000001", "Vendes de mercaderies"), new Compte(e, "700000002", "Vendes de ferreteria"),
      new Familia(e, "FER", "Ferreteria", "600000002", "700000002"), new Familia(e, "JAR", "Jardineria", "600000001", "700000001"),
      new TipusIva(1, "General 21%"), new TipusIva(2, "Reduït 10%"), new TipusIva(3, "Superreduït 4%"),
      new Proveidor(e, 10, "Ferreteria Puig i Fills, SL"), new Proveidor(e, 20, "Vivers del Montseny, SA"),
      new TipusArticle("MER", "Mercaderia"), new TipusArticle("SER", "Servei"),
      new TipusCBarra(1, "EAN-13"), new TipusCBarra(2, "Codi intern"),
      new Magatzem(e, 1, "Magatzem central (Girona)"), new Magatzem(e, 2, "Botiga de Figueres"),
      new Idioma("ca", "Català"), new Idioma("es", "Castellà"), new Idioma("en", "Anglès"));
    db.SaveChanges();

    var cargol = NewArticle(e, "CAR001", "Cargol d'acer inoxidable 4x40", "Cargol inox 4x40", "FER", 10, "600000002", "700000002");
    cargol.AfegirCBarra(Guid.NewGuid(), "8412345000017", 1);
    cargol.AfegirCBarra(Guid.NewGuid(), "CAR001-C", 2);
    cargol.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), e, "CAR001", 1, 250, 50, 1000, "Passadís 3"));
    cargol.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), e, "CAR001", 2, 40, 10, 100, "Prestatge B"));
    cargol.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), e, "CAR001", "ca", "Cargol d'acer inoxidable 4x40"));
    cargol.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), e, "CAR001", "es", "Tornillo de acero inoxidable 4x40"));
    var regadora = NewArticle(e, "REG010", "Regadora de plàstic 10 l", "Regadora 10 l", "JAR", 20, "600000001", "700000001");
    regadora.AfegirCBarra(Guid.NewGuid(), "8412345000024", 1);
    regadora.ExistenciaMagatzems.Add(new ExistenciaMagatzem(Guid.NewGuid(), e, "REG010", 1, 12, 5, 40, "Passadís 7"));
    regadora.ArticleIdiomes.Add(new ArticleIdioma(Guid.NewGuid(), e, "REG010", "ca", "Regadora de plàstic 10 l"));
    db.AddRange(cargol, regadora);
    db.Entry(cargol).Property(a => a.UltimPreuCost).CurrentValue = 0.12m;
    db.Entry(regadora).Property(a => a.UltimPreuCost).CurrentValue = 12.5m;
    db.SaveChanges();
  }

  private static Article NewArticle(int e, string codi, string nom, string nomReduit, string familia, int proveidor,
    string compteCompra, string compteVenda) =>
    new(Guid.NewGuid(), e, codi, nom, nomReduit, "UN", familia, 1, proveidor, SNEnum.Si, 5, 20, 1, "MER",
      TipusSerialEnum.SenseSerial, DisponibilitatEnum.D, "", false, compteCompra, compteVenda, true, TipusEscandallEnum.Mercaderies);
}
