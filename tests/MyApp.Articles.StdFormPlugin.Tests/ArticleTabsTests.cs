/*
 * Renders the article form's three tab grids (barcodes, stock per warehouse and names per
 * language) for the seeded article A1 through bUnit, and drives their popups as a user would. The
 * helpers find a row by its first data cell, open a popup from a row's command button, save
 * through Guardar while counting toasts, and close the popup. Each step waits for its rendered
 * result because the grids load and refresh asynchronously. Results are checked twice: in the
 * rendered table and, through a fresh database context from the host, in what was actually stored.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Articles.StdFormPlugin.Components;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Services;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The article form's tabs: barcodes, stock per warehouse and names per language, through their grids and popups.</summary>
public class ArticleTabsTests : UiTest
{
  /// <summary>
  /// A new root model on each call, keyed on the test company and A1, the article whose rows
  /// TestHost.Seed fills in.
  /// </summary>
  private static ArticleRootModel Root() => new() { PkeysDto = new ArticlePkeysReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1" } };

  /// <summary>Renders a tab's grid for A1 and waits until it lists its rows.</summary>
  private IRenderedComponent<T> Grid<T>() where T : IComponent
  {
    // The parameter is added by its name because T is only known to be an IComponent.
    var grid = Render<T>(p => p.TryAdd("RootModel", Root()));
    // Waiting for at least one body row means this helper only suits grids with seeded rows; on an
    // empty grid the wait would time out.
    grid.WaitForAssertion(() => Assert.NotEmpty(grid.FindAll("tbody tr")));
    return grid;
  }

  /// <summary>The grid's data rows as the texts of their cells (the command column left out).</summary>
  private static List<string[]> Rows(IRenderedComponent<IComponent> grid) =>
    grid.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td").Skip(1).Select(td => td.TextContent.Trim()).ToArray()).ToList();

  /// <summary>
  /// Matches on the cell after the command column and throws unless exactly one row has that text.
  /// </summary>
  private static IElement Row(IRenderedComponent<IComponent> grid, string firstCell) =>
    grid.FindAll("tbody tr").Single(r => r.QuerySelectorAll("td")[1].TextContent.Trim() == firstCell);

  /// <summary>
  /// Reads an article's stored barcodes, ordered by code, from a new context. AsEnumerable moves
  /// the formatting into memory, and withType appends the type code after a space, e.g.
  /// "8400000000001 1".
  /// </summary>
  private List<string> Barcodes(string article, bool withType = false)
  {
    using var db = Host.NewDb();
    return db.CBarres.Where(c => c.CodiArticle == article).OrderBy(c => c.CodiCBarra).AsEnumerable()
      .Select(c => withType ? $"{c.CodiCBarra} {c.CodiTipusCBarra}" : c.CodiCBarra).ToList();
  }

  /// <summary>
  /// The popup counts as open once its form shows the Guardar button.
  /// </summary>
  private static void OpenFromRow(IRenderedComponent<IComponent> grid, string firstCell, string button)
  {
    Row(grid, firstCell).QuerySelector($"button[name={button}]").Click();
    grid.WaitForAssertion(() => grid.Find("form button[name=Guardar]"));
  }

  /// <summary>Clicks Guardar and waits for its toast.</summary>
  private void Save(IRenderedComponent<IComponent> grid)
  {
    // Waits for exactly one more toast than before the click, so Toasts[^1] afterwards is this
    // save's toast; a save that raises no toast would make the wait time out.
    var toasts = Toasts.Count;
    grid.Find("button[name=Guardar]").Click();
    grid.WaitForAssertion(() => Assert.Equal(toasts + 1, Toasts.Count));
  }

  /// <summary>
  /// Suits popups with nothing unsaved; with pending changes the close button first opens a
  /// confirmation, as the last test shows.
  /// </summary>
  private static void ClosePopup(IRenderedComponent<IComponent> grid)
  {
    grid.Find(".ads-popup-close").Click();
    grid.WaitForAssertion(() => Assert.Empty(grid.FindAll(".ads-form-popup")));
  }

  [Fact]
  public void Barcodes_are_listed_by_code_and_a_new_one_is_saved_only_with_a_type()
  {
    // The barcodes are seeded as 002 then 001 but listed by code; the cells are code, type code,
    // type description and an empty last cell.
    var grid = Grid<CBarraGrid>();
    Assert.Equal([["8400000000001", "2", "Intern", ""], ["8400000000002", "1", "EAN13", ""]], Rows(grid));

    grid.Find("button[name=tt-new-model]").Click();
    grid.WaitForAssertion(() => grid.Find("input[name=codibarra_textedit]"));
    grid.Find("input[name=codibarra_textedit]").Change("8400000000003");
    // No type is chosen yet, so the save must fail with an error toast whose flyout names the
    // required field.
    Save(grid);
    Assert.Equal(AdsToastLevel.Error, Toasts[^1].Level);
    grid.Find("button[name=Errors]").Click();
    Assert.Contains("Tipus és un camp obligatori!", grid.Find(".ads-validation-flyout").TextContent);

    // Choosing option value "0" stores type 1, as the check below shows.
    grid.Find("select[name=tipuscbarra_combobox]").Change("0");
    Save(grid);
    Assert.Equal(AdsToastLevel.Success, Toasts[^1].Level);
    using (var db = Host.NewDb())
    {
      var saved = db.CBarres.Single(c => c.CodiCBarra == "8400000000003");
      // Company and article come from the root model, not from any field of the popup.
      Assert.Equal((TestHost.Empresa, "A1", 1), (saved.CodiEmpresa, saved.CodiArticle, saved.CodiTipusCBarra));
    }
    ClosePopup(grid);
    // The new code sorts after the two seeded ones, so it lands third.
    grid.WaitForAssertion(() => Assert.Equal(["8400000000003", "1", "EAN13", ""], Rows(grid)[2]));
  }

  [Fact]
  public void A_barcode_is_edited_cloned_and_deleted_from_its_row()
  {
    var grid = Grid<CBarraGrid>();

    OpenFromRow(grid, "8400000000001", "tt-edit-model");
    var code = grid.Find("input[name=codibarra_textedit]");
    // Editing keeps the key: the code is filled in and read-only.
    Assert.Equal(("8400000000001", true), (code.GetAttribute("value"), code.HasAttribute("readonly")));
    grid.Find("select[name=tipuscbarra_combobox]").Change("0");
    Save(grid);
    ClosePopup(grid);
    grid.WaitForAssertion(() => Assert.Equal(["8400000000001", "1", "EAN13", ""], Rows(grid)[0]));

    OpenFromRow(grid, "8400000000002", "tt-clone-model");
    code = grid.Find("input[name=codibarra_textedit]");
    // Cloning fills in the code but leaves it editable, so the copy can get a new key.
    Assert.Equal(("8400000000002", false), (code.GetAttribute("value"), code.HasAttribute("readonly")));
    code.Change("8400000000005");
    Save(grid);
    ClosePopup(grid);
    grid.WaitForAssertion(() => Assert.Equal(["8400000000005", "1", "EAN13", ""], Rows(grid)[2]));
    Assert.Equal(["8400000000001", "8400000000002", "8400000000005"], Barcodes("A1"));

    Row(grid, "8400000000005").QuerySelector("button[name=tt-delete-model]").Click();
    // The secondary button cancels: the confirmation goes away and all three barcodes are still
    // stored.
    grid.Find(".ads-delete-message-popup .ads-popup-secondary").Click();
    Assert.Empty(grid.FindAll(".ads-delete-message-popup"));
    Assert.Equal(3, Barcodes("A1").Count);
    Row(grid, "8400000000005").QuerySelector("button[name=tt-delete-model]").Click();
    grid.Find(".ads-delete-message-popup .ads-popup-primary").Click();
    grid.WaitForAssertion(() => Assert.Equal(2, Rows(grid).Count));
    // Both remaining barcodes have type 1 because the first one was switched from 2 to 1 earlier
    // in this test.
    Assert.Equal(["8400000000001 1", "8400000000002 1"], Barcodes("A1", withType: true));
  }

  [Fact]
  public void An_article_not_yet_saved_offers_no_new_barcode()
  {
    // With empty keys, as for an article not yet saved, there are no rows, so the wait is on the
    // table itself.
    var grid = Render<CBarraGrid>(p => p.Add(c => c.RootModel, new ArticleRootModel { PkeysDto = new ArticlePkeysReq() }));
    grid.WaitForAssertion(() => grid.Find("table"));
    Assert.Empty(grid.FindAll("button[name=tt-new-model]"));
  }

  [Fact]
  public void Stock_is_listed_per_warehouse_and_its_limits_and_location_are_edited()
  {
    var grid = Grid<ExistenciaMagatzemGrid>();
    // Warehouses 2 and 1 were seeded in that order but are listed by code; amounts show one
    // decimal here while the spin edits below show "7".
    Assert.Equal([["1", "Central", "7.0", "2.0", "20.0", "A-1"], ["2", "Botiga", "5.0", "1.0", "9.0", "B-2"]], Rows(grid));

    OpenFromRow(grid, "1", "tt-edit-model");
    var (magatzem, existencia) = (grid.Find("input[name=codimagatzem_spinedit]"), grid.Find("input[name=existencia_spinedit]"));
    Assert.Equal(("1", "7"), (magatzem.GetAttribute("value"), existencia.GetAttribute("value")));
    // Warehouse and stock are read-only; only the limits and the location change, and the stored
    // stock stays 7.
    Assert.True(magatzem.HasAttribute("readonly") && existencia.HasAttribute("readonly"));
    grid.Find("input[name=exminima_spinedit]").Change("3");
    grid.Find("input[name=exmaxima_spinedit]").Change("30");
    grid.Find("input[name=ubicacio_textbox]").Change("C-3");
    Save(grid);
    Assert.Equal(AdsToastLevel.Success, Toasts[^1].Level);
    ClosePopup(grid);
    grid.WaitForAssertion(() => Assert.Equal(["1", "Central", "7.0", "3.0", "30.0", "C-3"], Rows(grid)[0]));

    using var db = Host.NewDb();
    var row = db.ExistenciaMagatzems.Single(e => e.CodiArticle == "A1" && e.CodiMagatzem == 1);
    Assert.Equal((7m, 3m, 30m, "C-3"), (row.Existencia, row.ExistenciaMinima, row.ExistenciaMaxima, row.Ubicacio));
  }

  [Fact]
  public void Names_per_language_are_listed_and_edited()
  {
    var grid = Grid<ArticleIdiomaGrid>();
    Assert.Equal([["ca", "Cargol"], ["es", "Tornillo"]], Rows(grid));

    // Keeps the collection the grid lists before the edit; after the refresh it is empty while the
    // grid shows the new rows, so the refresh does not refill that collection.
    var listed = grid.Instance.Controller.DataSource;
    OpenFromRow(grid, "es", "tt-edit-model");
    grid.Find("input[name=nomarticle_textbox]").Change("Tornillo largo");
    Save(grid);
    Assert.Equal(AdsToastLevel.Success, Toasts[^1].Level);
    ClosePopup(grid);
    grid.WaitForAssertion(() => Assert.Equal(["es", "Tornillo largo"], Rows(grid)[1]));
    Assert.Empty(listed);

    using var db = Host.NewDb();
    Assert.Equal("Tornillo largo", db.ArticleIdiomes.Single(i => i.CodiArticle == "A1" && i.CodiIdioma == "es").NomArticle);
  }

  [Fact]
  public void Closing_a_popup_with_unsaved_changes_asks_first_and_without_changes_closes_and_refreshes()
  {
    var grid = Grid<ArticleIdiomaGrid>();
    OpenFromRow(grid, "ca", "tt-edit-model");
    grid.Find("input[name=nomarticle_textbox]").Change("Cargol llarg");

    // With a changed name, closing asks first; the secondary button keeps the popup and the typed
    // value.
    grid.Find(".ads-popup-close").Click();
    grid.Find(".ads-message-popup .ads-popup-secondary").Click();
    Assert.Empty(grid.FindAll(".ads-message-popup"));
    Assert.Equal("Cargol llarg", grid.Find("input[name=nomarticle_textbox]").GetAttribute("value"));
    grid.Find(".ads-popup-close").Click();
    // The primary button closes without saving, so the stored name stays "Cargol".
    grid.Find(".ads-message-popup .ads-popup-primary").Click();
    grid.WaitForAssertion(() => Assert.Empty(grid.FindAll(".ads-form-popup")));
    using var db = Host.NewDb();
    Assert.Equal("Cargol", db.ArticleIdiomes.Single(i => i.CodiArticle == "A1" && i.CodiIdioma == "ca").NomArticle);

    OpenFromRow(grid, "ca", "tt-edit-model");
    // Changes another row straight in the database while the popup is open and unchanged; closing
    // then asks nothing and the grid shows the new name, so closing reloads the rows from the
    // database.
    db.ArticleIdiomes.Where(i => i.CodiArticle == "A1" && i.CodiIdioma == "es").ExecuteUpdate(u => u.SetProperty(i => i.NomArticle, "Tornillo nuevo"));
    grid.Find(".ads-popup-close").Click();
    Assert.Empty(grid.FindAll(".ads-message-popup"));
    grid.WaitForAssertion(() => Assert.Equal([["ca", "Cargol"], ["es", "Tornillo nuevo"]], Rows(grid)));
  }
}
