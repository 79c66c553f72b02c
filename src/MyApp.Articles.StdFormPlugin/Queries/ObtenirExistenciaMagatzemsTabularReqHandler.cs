/*
 * Builds a query for the stock rows of one article in one company, one row per warehouse,
 * projected to ObtenirExistenciaMagatzemsTabularRes and sorted by warehouse code. Handle runs
 * MainHandleAsync through the base class's ExecuteHandlerAsync under ReadCommitted isolation,
 * using the delegate set in the constructor. The handler returns an IQueryable that has not been
 * run, so the caller decides when the query executes and can add paging or filters first. The
 * projection comes from an injected factory, and the database context is passed to it when the
 * expression is built.
 */
namespace MyApp.Articles.StdFormPlugin.Queries;

using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Application.Infrastructure.DbMessages;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MediatR;
using MyApp.Common.Wrapper;
using Microsoft.Extensions.Logging;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Projections;
using System.Data;
using System.Linq.Expressions;
using MyApp.Domain.Entities;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Features.ExistenciaMagatzemFeatures.Specifications;

public class ObtenirExistenciaMagatzemsTabularReqHandler :
    QueryableReqHandlerBase<ObtenirExistenciaMagatzemsTabularReq,
        ObtenirExistenciaMagatzemsTabularRes>,
    IRequestHandler<ObtenirExistenciaMagatzemsTabularReq, Result<IQueryable<ObtenirExistenciaMagatzemsTabularRes>>>
{
    private readonly ILogger<ObtenirExistenciaMagatzemsTabularReqHandler> _logger;
    private readonly IProjectionFactory<IExistenciaMagatzemTabularProj> _projection;
    private readonly IStringLocalizer<ArticlesTranslation> _myTrad;

    public ObtenirExistenciaMagatzemsTabularReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ArticlesTranslation> trad,
        IProjectionFactory<IExistenciaMagatzemTabularProj> projection,
        ILogger<ObtenirExistenciaMagatzemsTabularReqHandler> logger
    ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirExistenciaMagatzemsTabularReqHandler";
    }

    public async Task<Result<IQueryable<ObtenirExistenciaMagatzemsTabularRes>>> Handle(
        ObtenirExistenciaMagatzemsTabularReq req,
        CancellationToken cancellationToken
    )
    {
        return await ExecuteHandlerAsync(
            req,
            System.Data.IsolationLevel.ReadCommitted,
            MainHandleDelegate,
            cancellationToken
        );
    }

    public async Task<Result<IQueryable<ObtenirExistenciaMagatzemsTabularRes>>> MainHandleAsync(
        ObtenirExistenciaMagatzemsTabularReq req,
        IDbCtxWrapper ctx,
        ITxWrapper tx,
        CancellationToken cancellationToken
    )
    {
        // Each request gets a new projection. GetToDtoDataAsync receives ctx, so the projection
        // expression can draw on data read through the same context.
        var projection = _projection.Create();
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // The rows are only read, so they are not tracked. The specification filter, the
        // projection and the ordering are combined into one deferred query, and none of it runs at
        // this point.
        var result = ctx.SetAsNoTracking<ExistenciaMagatzem>().Where(
            new GetExistenciaMagatzemsSpc(
                req.CodiEmpresa,
                req.CodiArticle
            ).ToExpression()
        ).Select(projectionExpr)
        .OrderBy(c => c.CodiMagatzem);

        // The query goes back still unexecuted; it runs only when the caller enumerates it.
        return await SuccedResponseAsync(result);
    }

    public override string GetTranslation(int dbResult)
        => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message)
        => _logger.LogError(ex, message);
}
