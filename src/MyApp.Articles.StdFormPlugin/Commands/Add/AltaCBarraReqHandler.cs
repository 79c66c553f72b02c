/*
 * Handles a MediatR request that adds a CBarra to an existing article. Handle passes
 * MainHandleAsync to the base class's ExecuteHandlerAsync at read-committed isolation, and that
 * call supplies the database context and the transaction. The main step validates the request,
 * loads the article, asks the article to create the CBarra and saves. It then commits or rolls
 * back depending on the save result. The created record is kept in a field so that
 * CreateSuccedResponse can report its id and keys.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Infrastructure;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common;
using MyApp.Common.Wrapper;
using MyApp.Domain;
using MyApp.Domain.Entities;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.EntityFrameworkCore;

namespace MyApp.Articles.StdFormPlugin.Commands.Add;

internal class AltaCBarraReqHandler : AltaReqHandlerBase<CBarra, AltaCBarraReq, AltaCBarraRes>, IRequestHandler<AltaCBarraReq, Result<AltaCBarraRes>>
{
    #region propietats

    private ILogger<AltaCBarraReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IValidator<AltaCBarraReq> _validator;

    /// <summary>
    /// MainHandleAsync sets this field. The success response reads it and falls back to an empty id
    /// and empty keys while it is still null.
    /// </summary>
    private CBarra? registre = null;
    #endregion propietats

    #region constructors
    public AltaCBarraReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ArticlesTranslation> trad, ILogger<AltaCBarraReqHandler> logger,
                                IValidator<AltaCBarraReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");

        // Registers the main step with the base class; Handle later passes this delegate back into
        // ExecuteHandlerAsync.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(AltaCBarraReqHandler);
    }
    #endregion constructors

    #region metodes
    public async Task<Result<AltaCBarraRes>> Handle(AltaCBarraReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }
    /// <summary>
    /// main handler
    /// </summary>
    /// <param name="req"></param>
    /// <param name="ctx"></param>
    /// <param name="tx"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<Result<AltaCBarraRes>> MainHandleAsync(AltaCBarraReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req);

        if (!validationResult.IsValid)
        {
            // An invalid request stops here with -1, before any database access.
            return await FailedResponseAsync(-1);
        }

        // FindAsync takes key values in the entity's key order, here the company code followed by
        // the article code.
        var article = await ctx.FindAsync<Article>([req.CodiEmpresa, req.CodiArticle]);

        if (article == null)
            return await FailedResponseAsync(DbIResult = -2);

        // The article itself creates the CBarra and receives a fresh Guid as its id. The result is
        // kept for the success response.
        registre = CreaCBarra(article, req);

        // The save result is stored in DbIResult, and IsDbSuccess uses it to choose between commit
        // and rollback.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        if (IsDbSuccess(DbIResult))
        {
            await tx.CommitAsync();

            return await SuccedResponseAsync();
        }

        await tx.RollbackAsync();

        return await FailedResponseAsync(DbIResult);
    }

    private CBarra CreaCBarra(Article article, AltaCBarraReq cmd)
    {
        return article.AfegirCBarra(Guid.NewGuid(), cmd.CodiCBarra, cmd.CodiTipusCBarra );
    }

    /// <summary>
    /// ResultCode 1 marks success. If registre is null, Id is Guid.Empty, CodiEmpresa is 0 and both
    /// codes are empty strings.
    /// </summary>
    public override AltaCBarraRes CreateSuccedResponse(string message) => new AltaCBarraRes()
    {
        ResultCode = 1,
        ResultMessage = message,
        Id = registre != null ? registre.Id : Guid.Empty,
        PkeysReq = new()
        {
            CodiEmpresa = registre != null ? registre.CodiEmpresa : 0,
            CodiArticle = registre != null ? registre.CodiArticle : String.Empty,            
            CodiCBarra = registre != null ? registre.CodiCBarra : String.Empty
        }
    };

    /// <summary>
    /// The failure code is whatever DbIResult holds, for example -2 for a missing article, or the
    /// save result after a failed save.
    /// </summary>
    public override AltaCBarraRes CreateFailedResponse(string message) => new AltaCBarraRes()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    /// <summary>
    /// Maps a numeric database result to a message key through DbResultsMap, then localizes that
    /// key with the articles translation resources.
    /// </summary>
    public override string GetTranslation(int dbResult)
    {
        return _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));
    }

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
        }
    }
    #endregion metodes
}
