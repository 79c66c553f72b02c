using AngleSharp.Dom;
using Bunit;
using Microsoft.EntityFrameworkCore;
using MyApp.Articles.StdFormPlugin.Pages;
using MyApp.Common.Services;

namespace MyApp.Articles.StdFormPlugin.Tests;

/// <summary>The article form as a user works it, from its page.</summary>
public class ArticleFormTests : UiTest
{
  private IRenderedComponent<ArticleFormView> OpenPage(string uri = "/article_form/", Guid id = default)
  {
    Navigation.NavigateTo(uri);
    var page = Render<ArticleFormView>(p => p.Add(v => v.Id, id));
    page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("select[name=familia_combobox] option")));
    return page;
  }

  private static IElement Button(IRenderedComponent<ArticleFormView> page, string name) => page.Find($"button[name='{name}']");

  private static void Pick(IRenderedComponent<ArticleFormView> page, string combo, string text)
  {
    var option = page.FindAll($"select[name={combo}] option").First(o => o.TextContent.Contains(text));
    page.Find($"select[name={combo}]").Change(option.GetAttribute("value"));
  }

  private static string[] Options(IRenderedComponent<ArticleFormView> page, string combo) =>
    page.FindAll($"select[name={combo}] option").Skip(1).Select(o => o.TextContent).ToArray();

  private static string[] PickAccounts(IRenderedComponent<ArticleFormView> page, string selector)
  {
    page.Find($"[name={selector}] button").Click();
    return page.FindAll(".ads-compte-selector-popup .list-group-item").Select(b => b.TextContent).ToArray();
  }

  [Fact]
  public void Create_inserts_the_article_and_reopens_it_for_edit()
  {
    var page = OpenPage();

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

    page.Find("input[name=codi_textbox]").Change("A3");
    page.Find("input[name=nomarticle_textbox]").Change("Volandera");
    Pick(page, "unitatarticle_combobox", "UN");
    Pick(page, "familia_combobox", "FAM");
    page.WaitForAssertion(() => Assert.Contains("600000 Compres", page.Find("[name=comptecompra_selector] input").GetAttribute("value")));
    Assert.Contains("700000 Vendes", page.Find("[name=compteventa_selector] input").GetAttribute("value"));
    Pick(page, "tipusarticle_combobox", "MER");
    Pick(page, "iva_combobox", "General");
    Pick(page, "proveidor_combobox", "Deu");
    Assert.Null(Button(page, "Guardar").GetAttribute("disabled"));
    Button(page, "Guardar").Click();

    page.WaitForAssertion(() => Assert.NotNull(Host.Article("A3")));
    var article = Host.Article("A3");
    Assert.Equal(("Volandera", "FAM", "600000", "700000", true), (article.NomArticle, article.CodiFamilia, article.CodiCompteComptableCompra, article.CodiCompteComptableVenta, article.Actiu));
    Assert.Contains(Toasts, t => t.Level == AdsToastLevel.Success);
    Assert.EndsWith($"/article_form/{article.Id}", Navigation.Uri);
    page.WaitForAssertion(() => Assert.NotNull(page.Find("input[name=codi_textbox]").GetAttribute("readonly")));
  }
}
