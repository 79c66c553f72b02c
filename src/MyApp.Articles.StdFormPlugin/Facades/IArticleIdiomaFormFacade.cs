/*
 * Declares the service for editing an ArticleIdioma record, which offers only modify.
 * InitModificarModelAsync loads the model by its three key parts: company, article and idioma
 * codes.
 */
using System;
using System.Threading.Tasks;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI.Abstractions.Infrastructure;

namespace MyApp.Articles.StdFormPlugin.Facades;

public interface IArticleIdiomaFormFacade : IModificarFormFacade<ModificarArticleIdiomaRes, ArticleIdiomaModel>, IFacade, IDisposable
{
	Task<ArticleIdiomaModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, string codiIdioma);
}
