/*
 * Declares the service behind the CBarra form, with add, modify and delete. A new model starts
 * from the parent article's keys. Modify and clone load an existing record by company, article and
 * CBarra codes. TipusCBarraCmbDataAsync fills the type dropdown.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Facades
{
    public interface ICBarraFormFacade : IAltaFormFacade<AltaCBarraRes, CBarraModel>, IFacade, IDisposable, IModificarFormFacade<ModificarCBarraRes, CBarraModel>, IEliminarFormFacade<EliminarCBarraRes, CBarraModel>
    {
        Task<CBarraModel> InitAltaModelAsync(ArticlePkeysReq rootPkeys);
        Task<CBarraModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra);
        Task<CBarraModel> InitClonarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra);

        Task<IList<TipusCBarraMinimalRes>> TipusCBarraCmbDataAsync();
    }
}
