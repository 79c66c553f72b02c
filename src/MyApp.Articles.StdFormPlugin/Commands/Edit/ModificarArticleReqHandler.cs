/*
 * Updates the general fields of an existing article inside a database transaction, as a MediatR
 * request handler. Handle sends the request, ReadCommitted isolation and MainHandleAsync to the
 * base ExecuteHandlerAsync. MainHandleAsync gets a context and transaction from there. It
 * validates, finds the Article by company and article code, copies the request's values onto it
 * and saves. DbIResult is shared with the base class: it holds -2 for a missing article or the
 * save result, and it becomes the ResultCode of failed responses. GetTranslation turns that code
 * into a localized message.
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

internal class ModificarArticleReqHandler : ModificarReqHandlerBase<Article, ModificarArticleReq, ModificarArticleRes>, IRequestHandler<ModificarArticleReq, Result<ModificarArticleRes>>
{
    private ILogger<ModificarArticleReqHandler> _logger;
    private IStringLocalizer<ArticlesTranslation> _myTrad;
    private IValidator<ModificarArticleReq> _validator;

    public ModificarArticleReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                      ILogger<ModificarArticleReqHandler> logger,
                                      IStringLocalizer<ArticlesTranslation> trad,
                                      IValidator<ModificarArticleReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");

        // MainHandleDelegate has to be set here because Handle hands it to the base class, which
        // invokes it with the open context and transaction.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ModificarArticleReqHandler";
    }

    public async Task<Result<ModificarArticleRes>> Handle(ModificarArticleReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ModificarArticleRes>> MainHandleAsync(ModificarArticleReq req,
                                     IDbCtxWrapper ctx, ITxWrapper tx,  CancellationToken cancellationToken)
    {
        ValidationResult validationResult = await _validator.ValidateAsync(req);
        if (!validationResult.IsValid)
        {
            // An invalid request ends here with -1 and no query or save.
            return await FailedResponseAsync(-1);
        }
       
        Article? article = await ctx.FindAsync<Article>(req.CodiEmpresa, req.CodiArticle);
        // Assigning -2 to DbIResult before the call lets CreateFailedResponse, which reads
        // DbIResult, report that the article was not found.
        if (article is null) return await FailedResponseAsync(DbIResult = -2);
        
        ModificarArticle(article, req);

        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        // Only a result that IsDbSuccess accepts is committed; any other save result rolls the
        // transaction back and is reported as the failure code.
        if(IsDbSuccess(DbIResult)) {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }       
        else {
            await tx.RollbackAsync();
            return await FailedResponseAsync(DbIResult);
        }
    }
   
    private void ModificarArticle(Article article, ModificarArticleReq cmd)
    {
        // All nineteen request values go to the entity's own ModificarArticle method, in this
        // order, so the entity applies the update.
        article.ModificarArticle(cmd.NomArticle, cmd.NomReduit, cmd.CodiUnitatArticle, cmd.CodiFamilia, 
                                    cmd.CodiTipusIva, cmd.CodiProveidor, cmd.CodiControlStock, cmd.ExistenciaMinima, 
                                    cmd.QuantitatPedido, cmd.FactorConversio, cmd.CodiTipusArticle, cmd.CodiTipusSerial, 
                                    cmd.CodiDisponibilitat, cmd.Observacio, cmd.TeEscandall, cmd.CodiCompteComptableCompra,
                                    cmd.CodiCompteComptableVenta, cmd.Actiu, cmd.CodiTipusEscandall);
    }

    public override ModificarArticleRes CreateSuccedResponse(string message) => new ModificarArticleRes
    {
        ResultCode = 1,
        ResultMessage = message        
    };

    /// <summary>
    /// The code reported is the current DbIResult, for example -2 after a failed lookup or the
    /// value returned by SaveChangesAsync after a rejected save.
    /// </summary>
    public override ModificarArticleRes CreateFailedResponse(string message) => new ModificarArticleRes 
    { 
        ResultCode = DbIResult, 
        ResultMessage = message 
    };
            
    /// <summary>
    /// A result code is first mapped to a message key by DbResultsMap, and that key is then
    /// localized with the articles translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)]; 

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
