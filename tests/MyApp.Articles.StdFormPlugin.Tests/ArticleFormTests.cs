using Bunit;
using MyApp.Articles.StdFormPlugin.Pages;

namespace MyApp.Articles.StdFormPlugin.Tests;

public class ArticleFormTests : UiTest
{
  [Fact]
  public void Smoke()
  {
    var page = Render<ArticleFormView>();
    page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("select[name=familia_combobox] option")));
    System.IO.File.WriteAllText("/tmp/create.html", page.Markup);
  }
}
