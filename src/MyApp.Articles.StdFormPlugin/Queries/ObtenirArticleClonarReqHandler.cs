/*
 * Loads one article by id with its unit, family, VAT type, supplier, article type and purchase and
 * sale accounts, and returns it mapped to an ArticleModel as the starting point for a clone.
 * Handle passes the request, a ReadCommitted isolation level and MainHandleDelegate to the base
 * class's ExecuteHandlerAsync. The constructor sets that delegate to MainHandleAsync.
 * MainHandleAsync clears the copy's Id and rebuilds four typed fields as wrappers that pair an
 * enum value with its translated display text.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Domain.Entities;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Application.Features.ArticleFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Wrapper;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.Extensions.Localization;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.EntityFrameworkCore;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Projections;


using Microsoft.Extensions.Logging;
using MediatR;
using System.Linq.Expressions;
using System.Net.WebSockets;
using AutoMapper;
using System.ComponentModel.DataAnnotations;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirArticleClonarReqHandler : SingleReqHandlerBase<ObtenirArticleClonarReq, ArticleModel>,
    IRequestHandler<ObtenirArticleClonarReq, Result<ArticleModel>>
{
    private ILogger<ObtenirArticleClonarReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IMapper _mapper;

    public ObtenirArticleClonarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ArticlesTranslation> trad,
            ILogger<ObtenirArticleClonarReqHandler> logger,
            IMapper mapper
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        // Handle forwards MainHandleDelegate instead of calling MainHandleAsync directly, so the
        // delegate must be set here before the first request arrives.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirArticleClonarReqHandler);
    }

    public async Task<Result<ArticleModel>> Handle(ObtenirArticleClonarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ArticleModel>> MainHandleAsync(ObtenirArticleClonarReq req, IDbCtxWrapper ctx, ITxWrapper? tx, CancellationToken cancellationToken)
    {
        ArticleModel? model = null;
        // The Includes load the related rows in the same query, so they are already on the entity
        // when it is handed to the mapper. FirstOrDefaultAsync yields null when no article matches
        // the id.
        var article = await ctx.Set<Article>()
            .Where(new GetArticlePerIdSpc(req.Id).ToExpression())
            .Include(c => c.UnitatArticle)
            .Include(c => c.Familia)
            .Include(c => c.TipusIva)
            .Include(c => c.Proveidor)
            .Include(c => c.TipusArticle)            
            .Include(c => c.CompteComptableCompra)
            .Include(c => c.CompteComptableVenta)
            .FirstOrDefaultAsync(cancellationToken);
        // When no article is found, model stays null and that null still goes through
        // SuccedResponseAsync, so a missing id is not turned into an error in this method.
        if (article != null)
        {
            model = _mapper.Map<ArticleModel>(article);

            // si es clonacio es un nou valor: per tant l'ID ha de ser Empty
            model.Id = Guid.Empty;

            // carregar items per defecte
            model.ControlStock = GetControlStock(article);
            // Each of these three calls follows the same lookup as GetControlStock, over its own
            // enum and article code.
            model.TipusSerial = GetTipusSerial(article);
            model.TipusEscandall = GetTipusEscandall(article);
            model.Disponibilitat = GetDisponibilitat(article);
        }

        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Builds one wrapper for every SNEnum value, and each wrapper's text is looked up under the
    /// Name of that value's Display attribute. The wrapper whose Type equals the article's
    /// CodiControlStock is kept, or null if none matches. Every value is translated on each call
    /// even though at most one survives the filter.
    /// </summary>
    private SNTypeWrapper GetControlStock(Article article)
    {
        return
            (from t in Enum.GetValues(typeof(SNEnum)).OfType<SNEnum>()
             select new SNTypeWrapper
             {
                 Type = t,
                 DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
             }).Where(c => c.Type == article.CodiControlStock).FirstOrDefault();
    }

    /// <summary>
    /// Same pattern as GetControlStock over TipusSerialEnum, matched against CodiTipusSerial; null
    /// when no value matches.
    /// </summary>
    private TipusSerialTypeWrapper GetTipusSerial(Article article)
    {
        return
            (from t in Enum.GetValues(typeof(TipusSerialEnum)).OfType<TipusSerialEnum>()
             select new TipusSerialTypeWrapper
             {
                 Type = t,
                 DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
             }).Where(c => c.Type == article.CodiTipusSerial).FirstOrDefault();
    }

    /// <summary>
    /// Same pattern over TipusEscandallEnum, matched against CodiTipusEscandall; null when no value
    /// matches.
    /// </summary>
    private TipusEscandallTypeWrapper GetTipusEscandall(Article article)
    {
        return
            (from t in Enum.GetValues(typeof(TipusEscandallEnum)).OfType<TipusEscandallEnum>()
             select new TipusEscandallTypeWrapper
             {
                 Type = t,
                 DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
             }).Where(c => c.Type == article.CodiTipusEscandall).FirstOrDefault();
    }

    /// <summary>
    /// Same pattern over DisponibilitatEnum, matched against CodiDisponibilitat; null when no value
    /// matches.
    /// </summary>
    private DisponibilitatTypeWrapper GetDisponibilitat(Article article)
    {
        return
            (from t in Enum.GetValues(typeof(DisponibilitatEnum)).OfType<DisponibilitatEnum>()
             select new DisponibilitatTypeWrapper
             {
                 Type = t,
                 DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
             }).Where(c => c.Type == article.CodiDisponibilitat).FirstOrDefault();
    }

    /// <summary>
    /// Maps a numeric database result to a message key through DbResultsMap, then returns that
    /// key's localized text from the articles translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));
    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);


}
