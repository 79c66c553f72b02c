/*
 * Fetches one ArticleIdioma row, identified by company, article and language codes, and returns it
 * mapped to an ArticleIdiomaModel for editing. Handle hands the request, a ReadCommitted isolation
 * level and MainHandleDelegate to the base class's ExecuteHandlerAsync. The constructor points
 * that delegate at MainHandleAsync, which does the lookup and mapping.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Domain.Entities;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Application.Features.ArticleIdiomaFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.Extensions.Localization;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Projections;


using Microsoft.Extensions.Logging;
using MediatR;
using System.Linq.Expressions;
using System.Net.WebSockets;
using AutoMapper;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirArticleIdiomaModificarReqHandler : SingleReqHandlerBase<ObtenirArticleIdiomaModificarReq, ArticleIdiomaModel>,
    IRequestHandler<ObtenirArticleIdiomaModificarReq, Result<ArticleIdiomaModel>>
{
    private ILogger<ObtenirArticleIdiomaModificarReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IMapper _mapper;

    public ObtenirArticleIdiomaModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ArticlesTranslation> trad,
            ILogger<ObtenirArticleIdiomaModificarReqHandler> logger,
            IMapper mapper
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        // Handle forwards MainHandleDelegate rather than MainHandleAsync itself, so this
        // assignment must happen before any request is handled.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirArticleIdiomaModificarReqHandler);
    }

    public async Task<Result<ArticleIdiomaModel>> Handle(ObtenirArticleIdiomaModificarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ArticleIdiomaModel>> MainHandleAsync(ObtenirArticleIdiomaModificarReq req, IDbCtxWrapper ctx, ITxWrapper? tx, CancellationToken cancellationToken)
    {
        ArticleIdiomaModel? model = null;
        // GetArticleIdiomaSpc turns the three codes into a filter expression applied in the
        // database query. FirstOrDefaultAsync returns null when no row matches all three.
        var entitat = await ctx.Set<ArticleIdioma>().Where(new GetArticleIdiomaSpc(req.CodiEmpresa, req.CodiArticle, req.CodiIdioma).ToExpression()).FirstOrDefaultAsync(cancellationToken);
        // A missing row leaves model null, and that null is still returned through
        // SuccedResponseAsync rather than reported as a failure here.
        if (entitat != null)
        {
            model = _mapper.Map<ArticleIdiomaModel>(entitat);
        }

        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Converts a numeric database result into a message key via DbResultsMap and returns the
    /// localized text for it.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));
    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);


}
