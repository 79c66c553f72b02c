/*
 * Handles a MediatR request for one warehouse stock record, found by company, article and
 * warehouse code, and returns it mapped to ExistenciaMagatzemModel. Handle passes the request to
 * the base class's ExecuteHandlerAsync under ReadCommitted isolation, along with
 * MainHandleDelegate. The constructor points that delegate at MainHandleAsync, which does the
 * lookup and mapping. GetTranslation turns database result codes into localized text through
 * DbResultsMap, and LogError writes exceptions to the injected logger.
 */
namespace MyApp.Articles.StdFormPlugin.Queries;

using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Application.Infrastructure.DbMessages;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MediatR;
using MyApp.Common.Wrapper;
using Microsoft.Extensions.Logging;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Features.ExistenciaMagatzemFeatures.Specifications;

public class ObtenirExistenciaMagatzemModificarReqHandler :
    SingleReqHandlerBase<ObtenirExistenciaMagatzemModificarReq, ExistenciaMagatzemModel>,
    IRequestHandler<ObtenirExistenciaMagatzemModificarReq, Result<ExistenciaMagatzemModel>>
{
    private readonly ILogger<ObtenirExistenciaMagatzemModificarReqHandler> _logger;
    private readonly IStringLocalizer<ArticlesTranslation> _myTrad;
    private readonly IMapper _mapper;

    public ObtenirExistenciaMagatzemModificarReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ArticlesTranslation> trad,
        ILogger<ObtenirExistenciaMagatzemModificarReqHandler> logger,
        IMapper mapper
    ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        // Handle passes this delegate to ExecuteHandlerAsync, so it must be set before any request
        // is handled.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirExistenciaMagatzemModificarReqHandler";
    }

    public async Task<Result<ExistenciaMagatzemModel>> Handle(
        ObtenirExistenciaMagatzemModificarReq req,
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

    public async Task<Result<ExistenciaMagatzemModel>> MainHandleAsync(
        ObtenirExistenciaMagatzemModificarReq req,
        IDbCtxWrapper ctx,
        ITxWrapper tx,
        CancellationToken cancellationToken
    )
    {
        ExistenciaMagatzemModel? model = null;
        // GetExistenciaMagatzemSpc supplies the filter as an expression, so the database does the
        // filtering and FirstOrDefaultAsync fetches at most one row.
        var entitat = await ctx.Set<ExistenciaMagatzem>().Where(
            new GetExistenciaMagatzemSpc(
                req.CodiEmpresa,
                req.CodiArticle,
                req.CodiMagatzem
            ).ToExpression()
        ).FirstOrDefaultAsync(cancellationToken);

        // When no row matches the three codes, model stays null and no mapping happens.
        if (entitat != null)
        {
            model = _mapper.Map<ExistenciaMagatzemModel>(entitat);
        }

        // A missing record does not raise a not-found error here; the null model goes to
        // SuccedResponseAsync like any other result.
        return await SuccedResponseAsync(model);
    }

    public override string GetTranslation(int dbResult)
        => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message)
        => _logger.LogError(ex, message);
}
