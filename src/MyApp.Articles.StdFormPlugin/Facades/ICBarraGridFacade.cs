/*
 * Loads the CBarra grid rows for one article as a queryable source. It also deletes a single
 * record by its three key parts and returns a wrapped result.
 */
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;
using System.Linq;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Facades;

public interface ICBarraGridFacade
{
    Task<IQueryable<ObtenirCBarresTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle);
    Task<Result<EliminarCBarraRes>> EliminarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra);
}
