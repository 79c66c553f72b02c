/*
 * Drives the article form page through bUnit as a user would: it types into inputs, changes
 * selects and clicks buttons found by their name attribute. It then checks the markup, the toasts,
 * the navigation URI and the rows read back through Host. Helpers wrap the selectors, and OpenPage
 * navigates before it renders so the page reads its route and query, then waits for the lookup
 * lists. The tests cover create, validation, edit with a failed save, switching to the create
 * route, clone, delete and close with their confirmations, an unknown id, the price tabs and the
 * menu item. A second class adds a MediatR pipeline behavior that deletes the article after each
 * update, to check a reload that finds nothing.
 */
using System.Reflection;
using Autofac;
using AngleSharp.Dom;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Bunit;
using Microsoft.EntityFrameworkCore;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Pages;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The article form as a user works it, from its page.</summary>
public class ArticleFormTests : UiTest
{
  /// <summary>
  /// Sets the URI first so the page sees the route and query (such as clone=true) when it renders
  /// with the given Id. It returns only once the family select lists options, a sign that the
  /// lookups have loaded.
  /// </summary>
  private IRenderedComponent<ArticleFormView> OpenPage(string uri = "/article_form/", Guid id = default)
  {
    Navigation.NavigateTo(uri);
    var page = Render<ArticleFormView>(p => p.Add(v => v.Id, id));
    page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("select[name=familia_combobox] option")));
    return page;
  }

  /// <summary>
  /// bUnit's Find throws when no button has that name, so a missing button fails the test here.
  /// </summary>
  private static IElement Button(IRenderedComponent<ArticleFormView> page, string name) => page.Find($"button[name='{name}']");

  /// <summary>
  /// Takes the first option whose text contains the fragment, e.g. "Deu" matches "10 Proveïdor
  /// Deu", and fires a change with that option's value attribute; First throws if no option
  /// matches.
  /// </summary>
  private static void Pick(IRenderedComponent<ArticleFormView> page, string combo, string text)
  {
    var option = page.FindAll($"select[name={combo}] option").First(o => o.TextContent.Contains(text));
    page.Find($"select[name={combo}]").Change(option.GetAttribute("value"));
  }

  /// <summary>
  /// Leaves out the select's first option, so the expected arrays list only the options after it.
  /// </summary>
  private static string[] Options(IRenderedComponent<ArticleFormView> page, string combo) =>
    page.FindAll($"select[name={combo}] option").Skip(1).Select(o => o.TextContent).ToArray();

  /// <summary>
  /// Opens the account selector popup by clicking the button inside the named element and returns
  /// the texts of its list items. The popup stays open, so callers close it with the cancel button.
  /// </summary>
  private static string[] PickAccounts(IRenderedComponent<ArticleFormView> page, string selector)
  {
    page.Find($"[name={selector}] button").Click();
    return page.FindAll(".ads-compte-selector-popup .list-group-item").Select(b => b.TextContent).ToArray();
  }

  [Fact]
  public void Create_inserts_the_article_and_reopens_it_for_edit()
  {
    var page = OpenPage();

    // A new form starts with Actiu checked and each lookup listing the single row it offers;
    // Guardar is disabled before anything is typed.
    Assert.NotNull(page.Find("input[name=actiu_checkbox]").GetAttribute("checked"));
    Assert.Equal(["UN Unitats"], Options(page, "unitatarticle_combobox"));
    Assert.Equal(["MER Mercaderia"], Options(page, "tipusarticle_combobox"));
    Assert.Equal(["1 General 21%"], Options(page, "iva_combobox"));
    Assert.Equal(["10 Proveïdor Deu"], Options(page, "proveidor_combobox"));
    Assert.Equal(["No", "Si"], Options(page, "controlstocks_combobox"));
    Assert.Equal(["Sense serial", "Normal"], Options(page, "serialitzat_combobox"));
    Assert.Equal(["Consolidada", "Disponible"], Options(page, "disponibilitat_combobox"));
    Assert.Equal(["600000 Compres"], PickAccounts(page, "comptecompra_selector"));
    page.Find(".ads-compte-selector-cancel").Click();
    Assert.Equal(["700000 Vendes"], PickAccounts(page, "compteventa_selector"));
    page.Find(".ads-compte-selector-cancel").Click();
    Assert.NotNull(Button(page, "Guardar").GetAttribute("disabled"));

    // Code, name, unit, family, type, VAT and supplier are all filled in before Guardar is checked
    // to be enabled.
    page.Find("input[name=codi_textbox]").Change("A3");
    page.Find("input[name=nomarticle_textbox]").Change("Volandera");
    Pick(page, "unitatarticle_combobox", "UN");
    Pick(page, "familia_combobox", "FAM");
    // Picking family FAM fills both account selectors, 600000 Compres and 700000 Vendes, without
    // the user choosing them; the wait covers that update arriving after the change.
    page.WaitForAssertion(() => Assert.Contains("600000 Compres", page.Find("[name=comptecompra_selector] input").GetAttribute("value")));
    Assert.Contains("700000 Vendes", page.Find("[name=compteventa_selector] input").GetAttribute("value"));
    Pick(page, "tipusarticle_combobox", "MER");
    Pick(page, "iva_combobox", "General");
    Pick(page, "proveidor_combobox", "Deu");
    Assert.Null(Button(page, "Guardar").GetAttribute("disabled"));
    Button(page, "Guardar").Click();

    // After the insert, the page moves to the new article's Id and makes the code field read-only,
    // which is edit mode.
    page.WaitForAssertion(() => Assert.NotNull(Host.Article("A3")));
    var article = Host.Article("A3");
    Assert.Equal(("Volandera", "FAM", "600000", "700000", true), (article.NomArticle, article.CodiFamilia, article.CodiCompteComptableCompra, article.CodiCompteComptableVenta, article.Actiu));
    Assert.Contains(Toasts, t => t.Level == AdsToastLevel.Success);
    Assert.EndsWith($"/article_form/{article.Id}", Navigation.Uri);
    page.WaitForAssertion(() => Assert.NotNull(page.Find("input[name=codi_textbox]").GetAttribute("readonly")));
  }

  private static void Save(IRenderedComponent<ArticleFormView> page) => Button(page, "Guardar").Click();

  [Fact]
  public void Saving_an_invalid_code_inserts_nothing_and_the_flyout_lists_the_validators_message()
  {
    // Only the name is typed, so saving gives the error toast, and the Errors flyout lists the
    // required-field message for the code and for each of the four fields named below.
    var page = OpenPage();
    page.Find("input[name=nomarticle_textbox]").Change("Sense codi");
    Save(page);

    Assert.Contains(Toasts, t => t.Message == "Registre invàlid, revisa els camps!" && t.Level == AdsToastLevel.Error);
    Button(page, "Errors").Click();
    Assert.Contains("Codi és un camp obligatori!", page.Find(".ads-validation-flyout").TextContent);
    Assert.All(["Tipus unitat", "Familia", "Compta de compres", "Compta de ventes"],
      field => Assert.Contains($"{field} és un camp obligatori!", page.Find(".ads-validation-flyout").TextContent));

    // This 18-character code meets the required rule but breaks the 15-character limit, so the
    // flyout shows the length message.
    page.Find("input[name=codi_textbox]").Change("CODI-MOLT-LLARG-16");
    Save(page);
    page.WaitForAssertion(() => Assert.Contains("Màxim 15 caràcters", page.Find(".ads-validation-flyout").TextContent));
    // Neither save inserted anything: the table still holds two rows, the articles A1 and A2 the
    // tests start from.
    using var db = Host.NewDb();
    Assert.Equal(2, db.Articles.Count());
  }

  [Fact]
  public async Task Edit_loads_the_fields_and_saves_the_changed_name_and_a_failed_save_keeps_the_changes()
  {
    var a1 = Host.Article("A1");
    var page = OpenPage($"/article_form/{a1.Id}", a1.Id);
    // Waiting for the code value makes sure the article has loaded before the field checks below.
    page.WaitForAssertion(() => Assert.Equal("A1", page.Find("input[name=codi_textbox]").GetAttribute("value")));

    // In edit mode the code is read-only. The family select holds "0", not A1's family code FAM,
    // and control stocks holds "1".
    Assert.NotNull(page.Find("input[name=codi_textbox]").GetAttribute("readonly"));
    Assert.Equal("0", page.Find("select[name=familia_combobox]").GetAttribute("value"));
    Assert.Equal("1", page.Find("select[name=controlstocks_combobox]").GetAttribute("value"));
    Assert.Contains("700000 Vendes", page.Find("[name=compteventa_selector] input").GetAttribute("value"));
    page.Find("input[name=nomarticle_textbox]").Change("Cargol inox");
    Save(page);

    page.WaitForAssertion(() => Assert.Equal("Cargol inox", Host.Article("A1").NomArticle));
    Assert.Contains(Toasts, t => t.Level == AdsToastLevel.Success);

    // Deletes A1 through the mediator behind the page, so the next save finds no row. The last
    // toast is then the not-found error, the typed name stays in the field, and Guardar stays
    // enabled for another try.
    await Services.GetRequiredService<IMediator>().Send(new EliminarArticleReq { CodiEmpresa = TestHost.Empresa, CodiArticle = "A1" });
    page.Find("input[name=nomarticle_textbox]").Change("Cargol llautó");
    Save(page);
    page.WaitForAssertion(() => Assert.Equal(("El registre no existeix", AdsToastLevel.Error), Toasts[^1]));
    Assert.Equal("Cargol llautó", page.Find("input[name=nomarticle_textbox]").GetAttribute("value"));
    Assert.Null(Button(page, "Guardar").GetAttribute("disabled"));
  }

  [Fact]
  public void Moving_from_an_article_to_the_create_route_opens_an_empty_new_form()
  {
    var page = OpenArticle("A1");

    // Navigating and rendering the same component again with Guid.Empty must clear A1's data, make
    // the code editable and disable Eliminar.
    Navigation.NavigateTo("/article_form/");
    page.Render(p => p.Add(v => v.Id, Guid.Empty));
    page.WaitForAssertion(() => Assert.Null(page.Find("input[name=codi_textbox]").GetAttribute("readonly")));
    // The ?? covers an input rendered without a value attribute.
    Assert.Equal("", page.Find("input[name=codi_textbox]").GetAttribute("value") ?? "");
    Assert.NotNull(Button(page, "Eliminar").GetAttribute("disabled"));
  }

  [Fact]
  public void Clone_copies_the_fields_and_saves_a_second_article_with_a_new_code()
  {
    var a1 = Host.Article("A1");
    // With clone=true the form loads A1's fields but leaves the code editable. Saving under A1C
    // inserts a new row with its own Id and leaves A1 as it was.
    var page = OpenPage($"/article_form/{a1.Id}?clone=true", a1.Id);
    page.WaitForAssertion(() => Assert.Equal("A1", page.Find("input[name=codi_textbox]").GetAttribute("value")));

    Assert.Null(page.Find("input[name=codi_textbox]").GetAttribute("readonly"));
    page.Find("input[name=codi_textbox]").Change("A1C");
    Save(page);

    page.WaitForAssertion(() => Assert.NotNull(Host.Article("A1C")));
    var clone = Host.Article("A1C");
    Assert.Equal(("Cargol", "FAM", "600000"), (clone.NomArticle, clone.CodiFamilia, clone.CodiCompteComptableCompra));
    Assert.NotEqual(a1.Id, clone.Id);
    Assert.Equal("Cargol", Host.Article("A1").NomArticle);
  }

  [Fact]
  public void Delete_asks_first_No_keeps_the_article_and_Si_deletes_it_and_leaves()
  {
    var a2 = Host.Article("A2");
    var page = OpenPage($"/article_form/{a2.Id}", a2.Id);
    page.WaitForAssertion(() => Assert.Null(Button(page, "Eliminar").GetAttribute("disabled")));

    // Eliminar opens the delete popup. Its secondary button (No) closes it and keeps A2; its
    // primary button (Si) deletes A2, shows a success toast and goes back to the article list.
    Button(page, "Eliminar").Click();
    page.Find(".ads-delete-message-popup .ads-popup-secondary").Click();
    Assert.Empty(page.FindAll(".ads-delete-message-popup"));
    Assert.NotNull(Host.Article("A2"));

    Button(page, "Eliminar").Click();
    page.Find(".ads-delete-message-popup .ads-popup-primary").Click();
    page.WaitForAssertion(() => Assert.Null(Host.Article("A2")));
    Assert.Contains(Toasts, t => t.Level == AdsToastLevel.Success);
    Assert.EndsWith("/articles?reloadSettings=true", Navigation.Uri);
  }

  [Fact]
  public void Close_leaves_at_once_without_changes_and_asks_first_with_changes()
  {
    var a1 = Host.Article("A1");
    var page = OpenPage($"/article_form/{a1.Id}", a1.Id);
    // Once the name changes, Tancar asks first. The secondary button stays on the form with the
    // typed value; the primary one leaves for the list without saving, so A1 keeps the name
    // Cargol.
    page.Find("input[name=nomarticle_textbox]").Change("Canviat");

    Button(page, "Tancar").Click();
    page.Find(".ads-message-popup .ads-popup-secondary").Click();
    Assert.EndsWith($"/article_form/{a1.Id}", Navigation.Uri);
    Assert.Equal("Canviat", page.Find("input[name=nomarticle_textbox]").GetAttribute("value"));
    Button(page, "Tancar").Click();
    page.Find(".ads-message-popup .ads-popup-primary").Click();
    Assert.EndsWith("/articles?reloadSettings=true", Navigation.Uri);
    Assert.Equal("Cargol", Host.Article("A1").NomArticle);

    // A freshly opened form with no changes closes at once, with no popup.
    var unchanged = OpenPage($"/article_form/{a1.Id}", a1.Id);
    Button(unchanged, "Tancar").Click();
    Assert.Empty(unchanged.FindAll(".ads-message-popup"));
    Assert.EndsWith("/articles?reloadSettings=true", Navigation.Uri);
  }

  [Fact]
  public void An_id_that_is_no_article_of_the_company_loads_nothing_and_sends_the_user_away()
  {
    // Renders directly rather than through OpenPage, which waits for the family options; the page
    // is expected to navigate to the expired-session notice.
    var id = Guid.NewGuid();
    Navigation.NavigateTo($"/article_form/{id}");
    var page = Render<ArticleFormView>(p => p.Add(v => v.Id, id));

    // bUnit's navigation history lists the newest entry first, so it is reversed to read as this
    // test's own navigation followed by the redirect.
    page.WaitForAssertion(() => Assert.Equal([$"/article_form/{id}", "/avis/SessioModelExpirat"],
      ((BunitNavigationManager)Navigation).History.Reverse().Select(h => h.Uri)));
    // No code field shows A1 or A2, so no article of the company was loaded for the unknown id.
    Assert.Empty(page.FindAll("input[name=codi_textbox][value=A1], input[name=codi_textbox][value=A2]"));
  }

  [Fact]
  public void The_price_tabs_show_the_last_cost_price_and_render_empty_with_no_tab_plugin()
  {
    var a1 = Host.Article("A1");
    var page = OpenPage($"/article_form/{a1.Id}", a1.Id);

    // The tarifes tab shows the last cost price, 12.5, in a number input. The clients tab renders
    // empty because this class registers no tab plug-in, unlike ArticleFormTabPluginTests.
    page.FindAll("[role=tab]").First(t => t.TextContent == "Preus tarifes").Click();
    Assert.Equal("12.5", page.Find(".tab-pane input[type=number]").GetAttribute("value"));
    page.FindAll("[role=tab]").First(t => t.TextContent == "Preus clients").Click();
    Assert.Empty(page.Find(".tab-pane").TextContent.Trim());
  }

  [Fact]
  public async Task The_menu_item_of_the_navigation_plugin_leads_to_the_page_route()
  {
    // The plug-in must return exactly one item. Slashes are trimmed on both sides, so
    // "/article_form/" and "article_form" compare equal when matched against the page's route
    // templates.
    var item = Assert.Single(await new ArticleFormNavigationPlugin().GetNavigationItemsAsync());

    var routes = typeof(ArticleFormView).GetCustomAttributes<RouteAttribute>().Select(r => r.Template.Trim('/'));
    Assert.Contains(item.Url.Trim('/'), routes);
  }
}

/// <summary>The article form when another session deletes the article between this one's save and its reload.</summary>
public class ArticleDeletedOnSaveTests() : UiTest(builder =>
  builder.RegisterType<ArticleDeletedOnSaveTests.DeleteAfterSave>().As<IPipelineBehavior<ModificarArticleReq, Result<ModificarArticleRes>>>())
{
  /// <summary>
  /// Wraps the update handler: next() saves the change, then the same article is deleted through
  /// the mediator. The handler's success result is returned, so the page's reload after a
  /// successful save finds no article.
  /// </summary>
  private sealed class DeleteAfterSave(IMediator mediator) : IPipelineBehavior<ModificarArticleReq, Result<ModificarArticleRes>>
  {
    public async Task<Result<ModificarArticleRes>> Handle(ModificarArticleReq req, RequestHandlerDelegate<Result<ModificarArticleRes>> next, CancellationToken cancellationToken)
    {
      var result = await next();
      await mediator.Send(new EliminarArticleReq { CodiEmpresa = req.CodiEmpresa, CodiArticle = req.CodiArticle }, cancellationToken);
      return result;
    }
  }

  [Fact]
  public void A_save_whose_reload_finds_no_article_keeps_the_saved_fields_on_screen()
  {
    var page = OpenArticle("A1");
    page.Find("input[name=nomarticle_textbox]").Change("Cargol inox");
    page.Find("button[name=Guardar]").Click();

    // Exactly one toast appears, the save's success, and the name that was typed stays on screen
    // even though the article is gone.
    page.WaitForAssertion(() => Assert.Equal(AdsToastLevel.Success, Assert.Single(Toasts).Level));
    Assert.Null(Host.Article("A1"));
    Assert.Equal("Cargol inox", page.Find("input[name=nomarticle_textbox]").GetAttribute("value"));
  }
}
