/*
 * Builds a query listing the language rows of one article for one company, projected to
 * ObtenirArticleIdiomesTabularRes and sorted by language code. The projection expression comes
 * from a projection object created per request by the injected factory and is fetched
 * asynchronously with the database context. Handle passes MainHandleDelegate, set in the
 * constructor, to the base class's ExecuteHandlerAsync with ReadCommitted isolation. The result
 * handed back is an IQueryable that has not yet been executed.
 */
using MyApp.Application.Abstractions.Specifications;
using MyApp.Articles.StdFormPlugin.Data.Projections;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Domain.Entities;
using MyApp.Application.Features.ArticleIdiomaFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Common.Wrapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.Extensions.Localization;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.AspNetCore.Http.HttpResults;
using Dotnetsvcs.Svc.Abstractions;
using Microsoft.EntityFrameworkCore;

using Microsoft.Extensions.Logging;
using MediatR;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirArticleIdiomesTabularReqHandler : QueryableReqHandlerBase<ObtenirArticleIdiomesTabularReq, ObtenirArticleIdiomesTabularRes>,
    IRequestHandler<ObtenirArticleIdiomesTabularReq, Result<IQueryable<ObtenirArticleIdiomesTabularRes>>>
{
    private ILogger<ObtenirArticleIdiomesTabularReqHandler> _logger;
    private IProjectionFactory<IArticleIdiomaTabularProj> _projection;
    private IStringLocalizer<ArticlesTranslation> _myTrad;


    public ObtenirArticleIdiomesTabularReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ArticlesTranslation> trad,
        IProjectionFactory<IArticleIdiomaTabularProj> projection,
        ILogger<ObtenirArticleIdiomesTabularReqHandler> logger
    ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
        // Handle forwards this delegate, not MainHandleAsync directly, so it has to be assigned
        // before the first request.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirArticleIdiomesTabularReqHandler);
    }

    public async Task<Result<IQueryable<ObtenirArticleIdiomesTabularRes>>> Handle(ObtenirArticleIdiomesTabularReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<IQueryable<ObtenirArticleIdiomesTabularRes>>> MainHandleAsync(ObtenirArticleIdiomesTabularReq req, IDbCtxWrapper ctx, ITxWrapper? tx, CancellationToken cancellationToken)
    {
        // A new projection is created on every request. Its GetToDtoDataAsync is awaited with the
        // same context before the query is composed, because Select needs the finished expression.
        var projection = _projection.Create();
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // Rows are read without change tracking. Where, Select and OrderBy only compose the query,
        // and it runs when the caller enumerates the returned IQueryable, so further operators
        // such as paging can still be appended. Sorting happens after projection, on the result's
        // CodiIdioma.
        var result = ctx.SetAsNoTracking<ArticleIdioma>()
             .Where(new GetArticleIdiomesSpc(req.CodiEmpresa, req.CodiArticle).ToExpression())
             .Select(projectionExpr)
             .OrderBy(c=>c.CodiIdioma)
             ;


        // The unexecuted query is wrapped as a success; an article with no language rows gives an
        // empty sequence when enumerated, not null.
        return await SuccedResponseAsync(result);
    }

    /// <summary>
    /// Looks up the message key for a numeric database result in DbResultsMap and localizes it with
    /// the articles translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));
    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);


}
