// Stand-in for the ERP's query specifications MyApp.Application.*.Specifications (not available here).
using System.Linq.Expressions;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Domain.Entities;

namespace MyApp.Application.Abstractions.Specifications
{
  /// <summary>A filter on <typeparamref name="T"/> that EF Core translates to SQL.</summary>
  public abstract class Specification<T>
  {
    public abstract Expression<Func<T, bool>> ToExpression();
  }
}

namespace MyApp.Application.Features.ArticleFeatures.Specifications
{
  public class GetArticlePerIdSpc(Guid id) : Specification<Article>
  {
    public override Expression<Func<Article, bool>> ToExpression() => c => c.Id == id;
  }
}

namespace MyApp.Application.Features.ArticleIdiomaFeatures.Specifications
{
  public class GetArticleIdiomaSpc(int codiEmpresa, string codiArticle, string codiIdioma) : Specification<ArticleIdioma>
  {
    public override Expression<Func<ArticleIdioma, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle && c.CodiIdioma == codiIdioma;
  }

  public class GetArticleIdiomesSpc(int codiEmpresa, string codiArticle) : Specification<ArticleIdioma>
  {
    public override Expression<Func<ArticleIdioma, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle;
  }
}

namespace MyApp.Application.Features.CBarraFeatures.Specifications
{
  public class GetCBarraSpc(int codiEmpresa, string codiArticle, string codiCBarra) : Specification<CBarra>
  {
    public override Expression<Func<CBarra, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle && c.CodiCBarra == codiCBarra;
  }

  public class GetCBarresArticleSpc(int codiEmpresa, string codiArticle) : Specification<CBarra>
  {
    public override Expression<Func<CBarra, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle;
  }
}

namespace MyApp.Application.Features.ExistenciaMagatzemFeatures.Specifications
{
  public class GetExistenciaMagatzemSpc(int codiEmpresa, string codiArticle, int codiMagatzem) : Specification<ExistenciaMagatzem>
  {
    public override Expression<Func<ExistenciaMagatzem, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle && c.CodiMagatzem == codiMagatzem;
  }

  public class GetExistenciaMagatzemsSpc(int codiEmpresa, string codiArticle) : Specification<ExistenciaMagatzem>
  {
    public override Expression<Func<ExistenciaMagatzem, bool>> ToExpression() =>
      c => c.CodiEmpresa == codiEmpresa && c.CodiArticle == codiArticle;
  }
}
