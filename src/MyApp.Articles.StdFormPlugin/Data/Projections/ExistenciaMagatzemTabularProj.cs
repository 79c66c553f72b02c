/*
 * Builds the mapping from an ExistenciaMagatzem stock entity to its tabular response row. The
 * keys, current, minimum and maximum stock and the location are copied unchanged, and the
 * warehouse name is read through the related Magatzem record.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Data.Projections;

public class ExistenciaMagatzemTabularProj
    : IExistenciaMagatzemTabularProj
{

    /// <summary>
    /// The result is an expression tree, so NomMagatzem is not read here; the Magatzem navigation
    /// is only followed by whatever later evaluates or translates the expression.
    /// </summary>
    public async Task<Expression<Func<ExistenciaMagatzem, ObtenirExistenciaMagatzemsTabularRes>>> GetToDtoDataAsync(
        IDbCtxWrapper ctx
    )
    {
        // Init
        await Task.CompletedTask;

        // Proces
        return (ExistenciaMagatzem entitat) => new ObtenirExistenciaMagatzemsTabularRes
            {
                CodiEmpresa = entitat.CodiEmpresa,
                CodiArticle = entitat.CodiArticle,
                CodiMagatzem = entitat.CodiMagatzem,
                NomMagatzem = entitat.Magatzem.NomMagatzem,
                Existencia = entitat.Existencia,
                ExistenciaMinima = entitat.ExistenciaMinima,
                ExistenciaMaxima = entitat.ExistenciaMaxima,
                Ubicacio = entitat.Ubicacio
            };
    }

    /// <summary>
    /// Dispose has nothing to release, since the class keeps no fields.
    /// </summary>
    public void Dispose()
    {
    }

}
