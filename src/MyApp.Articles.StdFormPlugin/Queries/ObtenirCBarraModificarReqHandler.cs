/*
 * Fetches one CBarra row selected by company code, article code and barcode code and maps it to
 * CBarraModel, keeping its Id so the model still refers to the stored row. Handle hands
 * MainHandleDelegate to the base class's ExecuteHandlerAsync at ReadCommitted isolation, and
 * MainHandleAsync does the lookup with the context it receives. The query and mapping match
 * ObtenirCBarraClonarReqHandler, except that the Id is not reset here.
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
using MyApp.Application.Features.CBarraFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Domain.Entities;
using System.Data;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Queries;

public class ObtenirCBarraModificarReqHandler: SingleReqHandlerBase<ObtenirCBarraModificarReq, CBarraModel>, IRequestHandler<ObtenirCBarraModificarReq, Result<CBarraModel>>
{
    private ILogger<ObtenirCBarraModificarReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IMapper _mapper;

    public ObtenirCBarraModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ArticlesTranslation> trad, ILogger<ObtenirCBarraModificarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
    {
        // The constructor rejects a null logger, localizer or mapper up front, so later calls to
        // them need no checks.
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirCBarraModificarReqHandler);
    }

    public async Task<Result<CBarraModel>> Handle(ObtenirCBarraModificarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<CBarraModel>> MainHandleAsync(ObtenirCBarraModificarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        CBarraModel? model = null;
        // Only the CBarra entity is queried, with no related entities included, and a missing row
        // gives null rather than an exception.
        var cBarra = await ctx.Set<CBarra>().Where(new GetCBarraSpc(req.CodiEmpresa, req.CodiArticle, req.CodiCBarra).ToExpression())
                                        .FirstOrDefaultAsync(cancellationToken);

        if (cBarra is not null)
        {
            // The mapped Id is left as read, unlike the clone handler, which sets it to
            // Guid.Empty. A null model when nothing matched is still returned as a success.
            model = _mapper.Map<CBarraModel>(cBarra);
        }

        return await SuccedResponseAsync(model);
    }

    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
