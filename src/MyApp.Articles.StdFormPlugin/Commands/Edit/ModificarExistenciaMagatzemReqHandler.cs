/*
 * Updates an ExistenciaMagatzem of an Article. After validation it loads the Article by
 * CodiEmpresa and CodiArticle, then hands CodiMagatzem, Existencia, ExistenciaMinima,
 * ExistenciaMaxima and Ubicacio from the request to the Article's ModificarExistenciaMagatzem, and
 * saves. The transaction passed in by the base class is committed when IsDbSuccess accepts the
 * save result and rolled back otherwise.
 */
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Articles.StdSharedPlugin.App.Translations;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;

namespace MyApp.Articles.StdFormPlugin.Commands.Edit
{
    internal class ModificarExistenciaMagatzemReqHandler : ModificarReqHandlerBase<ExistenciaMagatzem, ModificarExistenciaMagatzemReq, ModificarExistenciaMagatzemRes>,
                IRequestHandler<ModificarExistenciaMagatzemReq, Result<ModificarExistenciaMagatzemRes>>
    {

        private ILogger<ModificarExistenciaMagatzemReqHandler> _logger;
        private IStringLocalizer<ArticlesTranslation> _myTrad;        
        private IValidator<ModificarExistenciaMagatzemReq> _validator;

        public ModificarExistenciaMagatzemReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                        ILogger<ModificarExistenciaMagatzemReqHandler> logger,
                        IStringLocalizer<ArticlesTranslation> trad,
                        IValidator<ModificarExistenciaMagatzemReq> validator) 
            : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");            
            _validator = validator ?? throw new ArgumentNullException("Validator not injected!"); 

            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = "ModificarExistenciaMagatzemReqHandler";
        }

        public async Task<Result<ModificarExistenciaMagatzemRes>> Handle(ModificarExistenciaMagatzemReq req, CancellationToken cancellationToken)
        {
            // Delegates to the base class with ReadCommitted isolation, passing the
            // MainHandleAsync delegate set in the constructor.
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        public async Task<Result<ModificarExistenciaMagatzemRes>> MainHandleAsync(ModificarExistenciaMagatzemReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // An invalid request returns at once with -1, so no read or write happens.
            var validationResult = await _validator.ValidateAsync(req, default);
            if (!validationResult.IsValid)
            {
                return await FailedResponseAsync(-1);  
            }

            Article? article;
            // Order matters: CodiEmpresa then CodiArticle, as FindAsync expects for Article's
            // composite key; the null-forgiving operators do not check for null at run time.
            object[] pkeys = [req.CodiEmpresa!, req.CodiArticle!];            
            // 1 READ
            article = await ctx.FindAsync<Article>(pkeys);
            // DbIResult gets -2 in the same expression so that CreateFailedResponse, which reads
            // the field, returns -2 as ResultCode.
            if (article == null) return await FailedResponseAsync(DbIResult = -2);

            // 2 UPDATE
            ModificarExistenciaMagatzem(article, req);
            // The change made by ModificarExistenciaMagatzem on the tracked article is written
            // here, and the result decides commit or rollback.
            DbIResult = await ctx.SaveChangesAsync(cancellationToken);
            if (IsDbSuccess(DbIResult))
            {
                await tx.CommitAsync();
                return await SuccedResponseAsync();
            }
            await tx.RollbackAsync(); return await FailedResponseAsync(DbIResult);  
        }

        
        /// <summary>
        /// ResultCode 1 signals success; no key or record data is returned.
        /// </summary>
        public override ModificarExistenciaMagatzemRes CreateSuccedResponse(string message) => new()
        {
            ResultCode = 1, ResultMessage = message,            
        };
        
        /// <summary>
        /// Reads DbIResult when called, so it reports whatever value the field holds at that
        /// moment.
        /// </summary>
        public override ModificarExistenciaMagatzemRes CreateFailedResponse(string message) => new()
        {
            ResultCode = DbIResult, ResultMessage = message
        };

        /// <summary>
        /// DbResultsMap chooses the message key for the result and _myTrad returns its localized
        /// text.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];


        public override void LogError(Exception ex, string message)
        {
            _logger.LogError(ex, message);
        }




        #region Private Methods

        /// <summary>
        /// Passes the five request values positionally to the Article; MainHandleAsync ignores the
        /// returned ExistenciaMagatzem.
        /// </summary>
        private ExistenciaMagatzem ModificarExistenciaMagatzem(Article article, ModificarExistenciaMagatzemReq cmd)
        {
            return article.ModificarExistenciaMagatzem(cmd.CodiMagatzem, cmd.Existencia, cmd.ExistenciaMinima, cmd.ExistenciaMaxima, cmd.Ubicacio);
        }

        #endregion Private Methods


    }
}
