/*
 * Supplies the ExistenciaMagatzem grid rows for one article, keyed by company and article code, as
 * a queryable source.
 */
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;
using System.Linq;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Facades;

public interface IExistenciaMagatzemGridFacade
{
	Task<IQueryable<ObtenirExistenciaMagatzemsTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle);
}
