/*
 * Declares the view controller behind the article edit form. On top of the base form, save and
 * delete contracts, it adds a session check, initialisation for a given form action and id, and
 * the data sources that feed the form's dropdowns. Most dropdown handlers take a bool visibility
 * or change flag and return nothing. The two account handlers instead return the account list
 * directly.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public interface IArticleFormController : IBaseFormController<ArticleModel, ArticleRootModel>, IGuardarFormController, IEliminarFormController
    {
        #region Canvis 

        /// <summary>
        /// Answers whether the record with this id exists for the current session.
        /// </summary>
        Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);
        /// <summary>
        /// Sets the form up for the given action, using the id to pick the record to work on.
        /// </summary>
        Task InitFormAsync(FormAction formAction, Guid id);
        bool GetIsCodiReadOnly();
        string SetejaToolbarTitle();

        List<UnitatArticleMinimalRes> UnitatsArticleDataSource { get; }
        List<FamiliaMinimalRes> FamiliesDataSource { get; }
        List<TipusIvaMinimalRes> TipusIvasDataSource { get; }
        /// <summary>
        /// Unlike the other lists, the supplier source is nullable, so views binding to it must
        /// handle null.
        /// </summary>
        IEnumerable<ProveidorMinimalRes>? ProveidorsDataSource { get; }
        List<TipusArticleMinimalRes> TipusArticlesDataSource { get; }
        List<SNTypeWrapper> SNsDataSource { get; }
        List<TipusSerialTypeWrapper> TipusSerialsDataSource { get; }
        List<TipusEscandallTypeWrapper> TipusEscandallsDataSource { get; }
        List<DisponibilitatTypeWrapper> DisponibilitatsDataSource { get; }
    

        /// <summary>
        /// Reacts to a family being picked in its dropdown.
        /// </summary>
        Task OnSelectedFamiliaEventHandlerAsync(FamiliaMinimalRes value);
    
        Task OnDropDownUnitatArticleVisibleChangedAsync(bool value);
        Task OnDropDownFamiliaVisibleChangedAsync(bool value);
        Task OnDropDownTipusIvaVisibleChangedAsync(bool value);
        Task OnDropDownProveidorVisibleChangedAsync(bool value);
        /// <summary>
        /// Returns the accounts directly rather than filling a property, because the interface has
        /// no account data source.
        /// </summary>
        Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteCompraVisibleChangedAsync();
        Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVentaVisibleChangedAsync();
        Task OnDropDownTipusArticleVisibleChangedAsync(bool value);
        Task OnDropDownSNChangedAsync(bool value);
        Task OnDropDownTipusSerialChangedAsync(bool value);
        Task OnDropDownTipusEscandallChangedAsync(bool value);
        Task OnDropDownDisponibilitatChangedAsync(bool value);
        #endregion
    }
}
