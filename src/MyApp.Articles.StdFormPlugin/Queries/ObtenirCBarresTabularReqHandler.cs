/*
 * Builds, without running it, a no-tracking query over the CBarra rows of one company and article,
 * projected to ObtenirCBarresTabularRes and sorted by CodiCBarra. Handle passes MainHandleDelegate
 * to the base class's ExecuteHandlerAsync at ReadCommitted isolation, and MainHandleAsync returns
 * the IQueryable inside a success result. The select expression comes from a projection object
 * that the injected factory creates on each call, so the row shape is decided there rather than in
 * this file.
 */
using DevExpress.Blazor;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Projections;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Common;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using FamiliesTranslation = MyApp.Articles.StdSharedPlugin.App.Translations.FamiliesTranslation;
using MyApp.Application.Features.CBarraFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Domain.Entities;
using System.Data;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirCBarresTabularReqHandler : QueryableReqHandlerBase<ObtenirCBarresTabularReq, ObtenirCBarresTabularRes>, IRequestHandler<ObtenirCBarresTabularReq, Result<IQueryable<ObtenirCBarresTabularRes>>>
{
    private ILogger<ObtenirCBarresTabularReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    
    /// <summary>
    /// Factory for the ICBarraTabularProj that supplies the select expression; MainHandleAsync
    /// creates a new instance from it on each call.
    /// </summary>
    private IProjectionFactory<ICBarraTabularProj> _projection;

    public ObtenirCBarresTabularReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ArticlesTranslation> trad, IProjectionFactory<ICBarraTabularProj> projection, ILogger<ObtenirCBarresTabularReqHandler> logger) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");

        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirCBarresTabularReqHandler);
    }

    public async Task<Result<IQueryable<ObtenirCBarresTabularRes>>> Handle(ObtenirCBarresTabularReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<IQueryable<ObtenirCBarresTabularRes>>> MainHandleAsync(ObtenirCBarresTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var projection = _projection.Create();

        // The expression is obtained asynchronously from the same context the query is built on,
        // before the query is composed.
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // Where, Select and OrderBy only compose the IQueryable, so the database is queried when
        // the caller enumerates the result, and any further filtering or paging the caller adds
        // becomes part of that same query. When no rows match, the result is an empty sequence,
        // not null.
        var result = ctx.SetAsNoTracking<CBarra>().Where(new GetCBarresArticleSpc(req.CodiEmpresa, req.CodiArticle).ToExpression())
                                                    .Select(projectionExpr)
                                                    .OrderBy(c => c.CodiCBarra);

        return await SuccedResponseAsync(result);
    }

    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
