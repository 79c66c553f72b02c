// Stand-in for the sibling plug-in MyApp.Articles.StdSharedPlugin (not available here): key records, localizer markers, grid page state.
namespace MyApp.Articles.StdSharedPlugin.App.Translations
{
  /// <summary>Marker type of the articles' string localizer.</summary>
  public class ArticlesTranslation { }

  /// <summary>Marker type of the families' string localizer.</summary>
  public class FamiliesTranslation { }
}

namespace MyApp.Articles.StdSharedPlugin.Data.Requests
{
  public record ArticlePkeysReq
  {
    public int CodiEmpresa { get; init; }
    public string CodiArticle { get; init; } = string.Empty;

    /// <summary>The key values; empty while the article is not saved.</summary>
    public object[] GetPksArray() =>
      CodiEmpresa == 0 || string.IsNullOrEmpty(CodiArticle) ? [] : [CodiEmpresa, CodiArticle];
  }

  public record CBarraPkeysReq
  {
    public int CodiEmpresa { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public string CodiCBarra { get; init; } = string.Empty;
  }

  public record ArticleIdiomaPkeysReq
  {
    public int CodiEmpresa { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public string CodiIdioma { get; init; } = string.Empty;
  }

  public record ExistenciaMagatzemPkeysReq
  {
    public int CodiEmpresa { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public int CodiMagatzem { get; init; }
  }
}

namespace MyApp.Articles.StdSharedPlugin.State
{
  /// <summary>State of the articles' grid page, kept by the host for the session.</summary>
  public interface IArticleGridPageState { }

  public class ArticleGridPageState : IArticleGridPageState { }
}
