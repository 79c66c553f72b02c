/*
 * Declares the service for editing an ExistenciaMagatzem record, which offers only modify.
 * InitModificarModelAsync loads the model from the company code, the article code and an integer
 * magatzem code.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using System;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Facades
{
	public interface IExistenciaMagatzemFormFacade :  IModificarFormFacade<ModificarExistenciaMagatzemRes, ExistenciaMagatzemModel>, IFacade, IDisposable
	{
		Task<ExistenciaMagatzemModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, int codiMagatzem);
	}
}
