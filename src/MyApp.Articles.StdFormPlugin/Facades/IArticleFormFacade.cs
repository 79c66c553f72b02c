/*
 * Declares the service layer the article form uses. It combines add, modify and delete on
 * ArticleModel, each with its own response type. It also supplies a starting model for each form
 * mode and the lists for every dropdown. InitAltaModelAsync builds a model for a new article,
 * while the modify and clone variants start from an existing id.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Common.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.Articles.StdFormPlugin.Facades
{
    public interface IArticleFormFacade : IAltaFormFacade<AltaArticleRes, ArticleModel>, IFacade, IDisposable, IModificarFormFacade<ModificarArticleRes, ArticleModel>, IEliminarFormFacade<EliminarArticleRes, ArticleModel>
    {
        Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);
        Task<ArticleModel> InitAltaModelAsync();
        Task<ArticleModel> InitModificarModelAsync(Guid id);
        Task<ArticleModel> InitClonarModelAsync(Guid id);

        Task<List<UnitatArticleMinimalRes>> UnitatArticleCmbDataAsync();
        Task<List<FamiliaMinimalRes>> FamiliaCmbDataAsync();
        Task<List<TipusIvaMinimalRes>> TipusIvaCmbDataAsync();
        /// <summary>
        /// Supplier data may come back null, which matches the controller's nullable
        /// ProveidorsDataSource.
        /// </summary>
        Task<IEnumerable<ProveidorMinimalRes>?> ProveidorCmbDataAsync();
        Task<List<TipusArticleMinimalRes>> TipusArticleCmbDataAsync();
        Task<List<SNTypeWrapper>> SNCmbDataAsync();
        Task<List<TipusSerialTypeWrapper>> TipusSerialCmbDataAsync();
        Task<List<TipusEscandallTypeWrapper>> TipusEscandallCmbDataAsync();
        /// <summary>
        /// Purchase and sales accounts come from separate calls, in line with the controller's two
        /// account dropdown handlers.
        /// </summary>
        Task<List<CompteMinimalRes>> ComptesCompraCmbDataAsync();
        Task<List<CompteMinimalRes>> ComptesVentaCmbDataAsync();
        /// <summary>
        /// The result is nullable, so callers must handle a missing account.
        /// </summary>
        Task<CompteMinimalRes?> GetCompteCmbDataAsync(string codiCompteCompra);
        Task<List<DisponibilitatTypeWrapper>> DisponibilitatCmbDataAsync();
    }
}
