/*
 * Builds the mapping from an ArticleIdioma entity to its tabular response row by copying the
 * company, article, language code and name across one to one. The mapping is returned as an
 * expression tree rather than a compiled delegate.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Data.Projections;

public class ArticleIdiomaTabularProj
    : IArticleIdiomaTabularProj
{

    public async Task<Expression<Func<ArticleIdioma, ObtenirArticleIdiomesTabularRes>>> GetToDtoDataAsync(
        IDbCtxWrapper ctx
    )
    {
        // Init
        await Task.CompletedTask;

        // Proces
        return (ArticleIdioma entitat) => new ObtenirArticleIdiomesTabularRes
            {
                CodiEmpresa = entitat.CodiEmpresa,
                CodiArticle = entitat.CodiArticle,
                CodiIdioma = entitat.CodiIdioma,
                NomArticle = entitat.NomArticle
            };
    }

    /// <summary>
    /// Dispose has nothing to release, since the class keeps no fields.
    /// </summary>
    public void Dispose()
    {
    }

}
