/*
 * Builds the mapping from a CBarra entity to its tabular response row. Four columns are copied
 * straight from the entity, and the type description is taken from the related TipusCBarra record.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Data.Projections;

public class CBarraTabularProj
    : ICBarraTabularProj
{

    /// <summary>
    /// The lambda is returned as an expression, not run here, so the TipusCBarra navigation behind
    /// DescTipusCBarra is only followed by whatever later evaluates or translates it.
    /// </summary>
    public async Task<Expression<Func<CBarra, ObtenirCBarresTabularRes>>> GetToDtoDataAsync(
        IDbCtxWrapper ctx
    )
    {
        // Init
        await Task.CompletedTask;

        // Proces
        return (CBarra cBarra) => new ObtenirCBarresTabularRes
            {
                CodiEmpresa = cBarra.CodiEmpresa,
                CodiArticle = cBarra.CodiArticle,
                CodiCBarra = cBarra.CodiCBarra,
                CodiTipusCBarra = cBarra.CodiTipusCBarra,
                DescTipusCBarra = cBarra.TipusCBarra.Descripcio
            };
    }

    /// <summary>
    /// Dispose has nothing to release, since the class keeps no fields.
    /// </summary>
    public void Dispose()
    {
    }

}
