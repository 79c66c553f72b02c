/*
 * Supplies the ArticleIdioma grid rows for one article, identified by company code and article
 * code, as a queryable source.
 */
using System.Linq;
using System.Threading.Tasks;
using MyApp.Articles.StdFormPlugin.Data.Responses;

namespace MyApp.Articles.StdFormPlugin.Facades;

public interface IArticleIdiomaGridFacade
{
	Task<IQueryable<ObtenirArticleIdiomesTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle);
}
