/*
 * Sends the plug-in's requests through IMediator resolved from a seeded TestHost, with no UI, and
 * checks both the results and the stored rows. Each test builds its own host and so its own
 * in-memory database holding A1 and A2. Failure paths are checked through the result's Succeeded,
 * Messages and Data, and by counting rows afterwards, to show that a refused request wrote
 * nothing.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The rules and error paths of the plug-in's handlers, through IMediator as the facades send them.</summary>
public class HandlerRulesTests
{
  /// <summary>
  /// A request filled with the seeded master data (unit UN, family FAM, provider 10, IVA type 1,
  /// purchase account 600000 and sales account 700000); the tests derive variants from it with a
  /// with expression.
  /// </summary>
  private static AltaArticleReq NewArticleReq(string codi) => new()
  {
    CodiEmpresa = TestHost.Empresa, CodiArticle = codi, NomArticle = "Nou", CodiUnitatArticle = "UN", CodiFamilia = "FAM",
    CodiTipusIva = 1, CodiProveidor = 10, CodiTipusArticle = "MER", CodiCompteComptableCompra = "600000",
    CodiCompteComptableVenta = "700000", Actiu = true
  };

  [Fact]
  public async Task A_second_article_with_an_existing_code_fails_with_a_message_and_writes_nothing()
  {
    using var host = new TestHost().Seed();
    var mediator = host.Get<IMediator>();

    // A1 already exists in the seed.
    var result = await mediator.Send(NewArticleReq("A1"));

    Assert.False(result.Succeeded);
    // Only that there is one non-empty message is checked, not its wording.
    Assert.NotEmpty(result.Messages.Single());
    Assert.Equal("Cargol", host.Article("A1").NomArticle);
    using var db = host.NewDb();
    // Still the two seeded articles.
    Assert.Equal(2, db.Articles.Count());
  }

  [Fact]
  public async Task The_validators_refuse_a_request_that_breaks_their_rules_and_nothing_is_written()
  {
    using var host = new TestHost().Seed();
    var mediator = host.Get<IMediator>();

    // The requests differ from valid ones by an empty code, a 17-character code, provider 0, an
    // empty purchase or sales account, an edit without a sales account, an edit with a
    // 41-character name, barcode type 0, an empty article key, warehouse 0, an empty language and
    // a blank article code; the awaits run one after another in array order.
    var results = new[]
    {
      (await mediator.Send(NewArticleReq(""))).Succeeded,
      (await mediator.Send(NewArticleReq("CODI-DE-MES-DE-15"))).Succeeded,
      (await mediator.Send(NewArticleReq("A3") with { CodiProveidor = 0 })).Succeeded,
      (await mediator.Send(NewArticleReq("A3") with { CodiCompteComptableCompra = "" })).Succeeded,
      (await mediator.Send(NewArticleReq("A3") with { CodiCompteComptableVenta = "" })).Succeeded,
      (await mediator.Send(new ModificarArticleReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", NomArticle = "X", CodiUnitatArticle = "UN", CodiFamilia = "FAM", CodiProveidor = 10, CodiTipusIva = 1, CodiCompteComptableCompra = "600000" })).Succeeded,
      (await mediator.Send(new ModificarArticleReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", NomArticle = new string('x', 41), CodiProveidor = 10, CodiTipusIva = 1 })).Succeeded,
      (await mediator.Send(new AltaCBarraReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", CodiCBarra = "123", CodiTipusCBarra = 0 })).Succeeded,
      (await mediator.Send(new EliminarCBarraReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "", CodiCBarra = "8400000000001" })).Succeeded,
      (await mediator.Send(new ModificarExistenciaMagatzemReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", CodiMagatzem = 0 })).Succeeded,
      (await mediator.Send(new ModificarArticleIdiomaReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", CodiIdioma = "", NomArticle = "X" })).Succeeded,
      (await mediator.Send(new EliminarArticleReq { CodiEmpresa = TestHost.Empresa, CodiArticle = " " })).Succeeded,
    };

    // Only Succeeded is kept, so the reason each request failed is not checked here.
    Assert.All(results, Assert.False);
    using var db = host.NewDb();
    Assert.Equal(2, db.Articles.Count());
    Assert.Equal("Cargol", host.Article("A1").NomArticle);
    // Three barcodes: A1's two and A2's one.
    Assert.Equal(3, db.CBarres.Count());
    Assert.Equal(["Cargol", "Tornillo"], db.ArticleIdiomes.Where(i => i.CodiArticle == "A1").OrderBy(i => i.CodiIdioma).Select(i => i.NomArticle));
  }

  [Fact]
  public async Task An_edit_or_a_delete_of_an_article_that_does_not_exist_fails_as_not_found()
  {
    using var host = new TestHost().Seed();
    var mediator = host.Get<IMediator>();

    var edit = await mediator.Send(new ModificarArticleReq
    {
      CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", NomArticle = "X", CodiUnitatArticle = "UN", CodiFamilia = "FAM",
      CodiTipusIva = 1, CodiProveidor = 10, CodiCompteComptableCompra = "600000", CodiCompteComptableVenta = "700000"
    });
    var barcode = await mediator.Send(new AltaCBarraReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", CodiCBarra = "123", CodiTipusCBarra = 1 });
    var others = new[]
    {
      (await mediator.Send(new EliminarArticleReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX" })).Messages,
      (await mediator.Send(new ModificarCBarraReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", CodiCBarra = "123", CodiTipusCBarra = 1 })).Messages,
      (await mediator.Send(new EliminarCBarraReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", CodiCBarra = "123" })).Messages,
      (await mediator.Send(new ModificarExistenciaMagatzemReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", CodiMagatzem = 1 })).Messages,
      (await mediator.Send(new ModificarArticleIdiomaReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "NOEXISTEIX", CodiIdioma = "ca", NomArticle = "X" })).Messages,
      edit.Messages,
    };

    // The barcode insert is also checked for result code -2 alongside the not-found message.
    Assert.Equal((false, "El registre no existeix", -2), (barcode.Succeeded, barcode.Messages.Single(), barcode.Data.ResultCode));
    // Every other request fails with that same single message.
    Assert.All(others, m => Assert.Equal("El registre no existeix", m.Single()));
    using var db = host.NewDb();
    Assert.Equal(2, db.Articles.Count());
    Assert.Equal(3, db.CBarres.Count());
  }

  [Fact]
  public async Task A_barcode_delete_removes_that_barcode_only()
  {
    using var host = new TestHost().Seed();

    var result = await host.Get<IMediator>().Send(new EliminarCBarraReq
    {
      CodiEmpresa = TestHost.Empresa, CodiArticle = "A1", CodiCBarra = "8400000000001"
    });

    Assert.True(result.Succeeded);
    using var db = host.NewDb();
    // A1's other barcode and A2's 009 stay, and the article itself is left in place.
    Assert.Equal(["8400000000002", "8400000000009"], db.CBarres.OrderBy(c => c.CodiCBarra).Select(c => c.CodiCBarra));
    Assert.NotNull(host.Article("A1"));
  }

  [Fact]
  public async Task Each_tabular_request_lists_only_that_articles_rows_in_order_with_the_joined_names()
  {
    using var host = new TestHost().Seed();
    var mediator = host.Get<IMediator>();

    // A2 has rows in each of these tables too, so the lists also show the filter by article.
    var cBarres = (await mediator.Send(new ObtenirCBarresTabularReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1" })).Data.ToList();
    var existencies = (await mediator.Send(new ObtenirExistenciaMagatzemsTabularReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1" })).Data.ToList();
    var idiomes = (await mediator.Send(new ObtenirArticleIdiomesTabularReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1" })).Data.ToList();

    // Barcodes come ordered by code with the type's description joined in; stock comes ordered by
    // warehouse with the warehouse's name.
    Assert.Equal([("8400000000001", "Intern"), ("8400000000002", "EAN13")], cBarres.Select(c => (c.CodiCBarra, c.DescTipusCBarra)));
    Assert.Equal([(1, "Central", 7m, "A-1"), (2, "Botiga", 5m, "B-2")],
      existencies.Select(e => (e.CodiMagatzem, e.NomMagatzem, e.Existencia, e.Ubicacio)));
    Assert.Equal([("ca", "Cargol"), ("es", "Tornillo")], idiomes.Select(i => (i.CodiIdioma, i.NomArticle)));
  }

  [Fact]
  public async Task A_clone_read_hands_back_the_fields_with_an_empty_id()
  {
    using var host = new TestHost().Seed();
    var original = host.Article("A1");

    // The clone is read by the original's Id.
    var model = (await host.Get<IMediator>().Send(new ObtenirArticleClonarReq { Id = original.Id })).Data;

    // The clone comes back with an empty Id but with the original's code, name, family and
    // purchase account, including the joined family name.
    Assert.Equal(Guid.Empty, model.Id);
    Assert.Equal(("A1", "Cargol", "FAM", "Família", "600000"), (model.CodiArticle, model.NomArticle, model.CodiFamilia, model.Familia.NomFamilia, model.CompteComptableCompra.CodiCompte));
    Assert.Equal((SNEnum.Si, TipusSerialEnum.Normal, DisponibilitatEnum.D), (model.ControlStock.Type, model.TipusSerial.Type, model.Disponibilitat.Type));
  }
}
