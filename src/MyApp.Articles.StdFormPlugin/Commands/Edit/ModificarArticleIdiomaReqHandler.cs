/*
 * Updates an article's name for one language inside a database transaction, as a MediatR request
 * handler. Handle gives the base ExecuteHandlerAsync the request, ReadCommitted isolation and
 * MainHandleAsync. MainHandleAsync receives a context and transaction, validates the request,
 * loads the Article, applies the change and saves. DbIResult, shared with the base class, holds
 * the save result and decides between commit and rollback.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using System.Data;
using FluentValidation;
using FluentValidation.Results;

namespace MyApp.Articles.StdFormPlugin.Commands.Edit;

internal class ModificarArticleIdiomaReqHandler : ModificarReqHandlerBase<ArticleIdioma, ModificarArticleIdiomaReq, ModificarArticleIdiomaRes>, IRequestHandler<ModificarArticleIdiomaReq, Result<ModificarArticleIdiomaRes>>
{
    private ILogger<ModificarArticleIdiomaReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IValidator<ModificarArticleIdiomaReq> _validator;

    public ModificarArticleIdiomaReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                      ILogger<ModificarArticleIdiomaReqHandler> logger,
                                      IStringLocalizer<ArticlesTranslation> trad,
                                      IValidator<ModificarArticleIdiomaReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");

        // Handle passes MainHandleDelegate to the base class, so it must point at MainHandleAsync
        // before any request arrives.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ModificarArticleIdiomaReqHandler";
    }

    public async Task<Result<ModificarArticleIdiomaRes>> Handle(ModificarArticleIdiomaReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ModificarArticleIdiomaRes>> MainHandleAsync(ModificarArticleIdiomaReq req,
                                     IDbCtxWrapper ctx, ITxWrapper tx,  CancellationToken cancellationToken)
    {
        ValidationResult validationResult = await _validator.ValidateAsync(req);
        if (!validationResult.IsValid)
        {
            // Failed validation returns before the database is touched, passing -1 as the result
            // code.
            return await FailedResponseAsync(-1);
        }
       
        Article? article = await ctx.FindAsync<Article>(req.CodiEmpresa, req.CodiArticle);
        // DbIResult is set to -2 first, so a response built by CreateFailedResponse reports -2
        // when no article matches.
        if (article is null) return await FailedResponseAsync(DbIResult = -2);
        
        ModificarArticleIdioma(article, req);

        // The SaveChangesAsync result is kept in DbIResult so IsDbSuccess can pick commit or
        // rollback and a failure can report it.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        if(IsDbSuccess(DbIResult)) {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }       
        else {
            await tx.RollbackAsync();
            return await FailedResponseAsync(DbIResult);
        }
    }

    public override ModificarArticleIdiomaRes CreateSuccedResponse(string message) => new ModificarArticleIdiomaRes
    {
        ResultCode = 1,
        ResultMessage = message        
    };

    /// <summary>
    /// Unlike the fixed code 1 of the success response, this code is whatever DbIResult holds when
    /// the failure is built.
    /// </summary>
    public override ModificarArticleIdiomaRes CreateFailedResponse(string message) => new ModificarArticleIdiomaRes 
    { 
        ResultCode = DbIResult, 
        ResultMessage = message 
    };
            
    /// <summary>
    /// Turns a result code into a message key through DbResultsMap, then looks that key up in the
    /// articles translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)]; 

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);

    private ArticleIdioma ModificarArticleIdioma(Article article, ModificarArticleIdiomaReq cmd)
    {
        // The language entry is changed through the Article loaded in MainHandleAsync, not loaded
        // on its own.
        return article.ModificarArticleIdioma(cmd.CodiIdioma, cmd.NomArticle);       
    }
}
