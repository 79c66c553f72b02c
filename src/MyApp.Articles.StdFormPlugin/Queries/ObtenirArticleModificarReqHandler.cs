/*
 * Reads one Article by request id, with seven related navigations included, and maps it to
 * ArticleModel. Handle passes MainHandleDelegate to the base class's ExecuteHandlerAsync at
 * ReadCommitted isolation, and MainHandleAsync runs the query with the context and transaction it
 * receives. After mapping, four code fields become typed wrappers that pair the matching enum
 * value with a label from the ArticlesTranslation localizer. GetTranslation uses the same
 * localizer to turn database result codes into messages. A missing article is still returned as a
 * success, carrying a null model.
 */
using AutoMapper;
using DevExpress.Blazor;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Common;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Wrapper;
using FamiliesTranslation = MyApp.Articles.StdSharedPlugin.App.Translations.FamiliesTranslation;
using MyApp.Application.Features.ArticleFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Domain.Entities;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirArticleModificarReqHandler: SingleReqHandlerBase<ObtenirArticleModificarReq, ArticleModel>, IRequestHandler<ObtenirArticleModificarReq, Result<ArticleModel>>
{
    /// <summary>
    /// All three dependencies are required: the constructor throws ArgumentNullException if any is
    /// null, so the methods below use them without further checks.
    /// </summary>
    private ILogger<ObtenirArticleModificarReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IMapper _mapper;

    public ObtenirArticleModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ArticlesTranslation> trad, ILogger<ObtenirArticleModificarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

        // The delegate must be set here because Handle passes MainHandleDelegate to
        // ExecuteHandlerAsync, and MethodInvoker holds this handler's class name for the base
        // class.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirArticleModificarReqHandler);
    }

    public async Task<Result<ArticleModel>> Handle(ObtenirArticleModificarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ArticleModel>> MainHandleAsync(ObtenirArticleModificarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        ArticleModel? model = null;
        // The Include calls bring the related entities into the same query so the mapper can read
        // them, and FirstOrDefaultAsync returns null when no row matches the GetArticlePerIdSpc
        // filter.
        var article = await ctx.Set<Article>().Where(new GetArticlePerIdSpc(req.Id).ToExpression())
                                        .Include(c => c.UnitatArticle)
                                        .Include(c => c.Familia)
                                        .Include(c => c.TipusIva)
                                        .Include(c => c.Proveidor)
                                        .Include(c => c.TipusArticle)
                                        .Include(c => c.CompteComptableCompra)
                                        .Include(c => c.CompteComptableVenta)
                                        .FirstOrDefaultAsync(cancellationToken);

        // When nothing matched, model stays null and SuccedResponseAsync is still called, so
        // callers must check for a null model rather than for a failed result.
        if (article is not null)
        {
            model = _mapper.Map<ArticleModel>(article);

            // These four properties are set after Map, so they replace whatever the mapper
            // produced for them.
            model.ControlStock = GetControlStock(article);
            model.TipusSerial = GetTipusSerial(article);
            model.TipusEscandall = GetTipusEscandall(article);
            model.Disponibilitat = GetDisponibilitat(article);
        }

        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Builds a wrapper for every SNEnum value, using its DisplayAttribute Name as the localizer
    /// key (an empty string when Name is null). It then keeps the first wrapper whose value equals
    /// article.CodiControlStock, and returns null if none does. The three methods below follow the
    /// same steps for their own enum and code.
    /// </summary>
    private SNTypeWrapper? GetControlStock(Article article)
    {
        return Enum.GetValues(typeof(SNEnum)).OfType<SNEnum>().Select(t => new SNTypeWrapper
        {
            Type = t,
            DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
        }).Where(c => c.Type == article.CodiControlStock).FirstOrDefault();
    }

    private TipusSerialTypeWrapper? GetTipusSerial(Article article)
    {
        return Enum.GetValues(typeof(TipusSerialEnum)).OfType<TipusSerialEnum>().Select(t => new TipusSerialTypeWrapper
        {
            Type = t,
            DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
        }).Where(c => c.Type == article.CodiTipusSerial).FirstOrDefault();
    }

    private TipusEscandallTypeWrapper? GetTipusEscandall(Article article)
    {
        return Enum.GetValues(typeof(TipusEscandallEnum)).OfType<TipusEscandallEnum>().Select(t => new TipusEscandallTypeWrapper
        {
            Type = t,
            DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
        }).Where(c => c.Type == article.CodiTipusEscandall).FirstOrDefault();
    }

    private DisponibilitatTypeWrapper? GetDisponibilitat(Article article)
    {
        return Enum.GetValues(typeof(DisponibilitatEnum)).OfType<DisponibilitatEnum>().Select(t => new DisponibilitatTypeWrapper
        {
            Type = t,
            DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
        }).Where(c => c.Type == article.CodiDisponibilitat).FirstOrDefault();
    }

    /// <summary>
    /// Turns a database result code into a message key with DbResultsMap, then localizes that key
    /// through the ArticlesTranslation resources.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
