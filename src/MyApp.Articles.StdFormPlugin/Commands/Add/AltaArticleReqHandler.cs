/*
 * Creates an Article from a validated request and saves it inside the transaction the base class
 * hands to MainHandleAsync. The transaction is committed when IsDbSuccess accepts the save result
 * and rolled back otherwise. The new entity is kept in registre so CreateSuccedResponse can report
 * its Id and key values, while failure responses report DbIResult.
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

namespace MyApp.Articles.StdFormPlugin.Commands.Add
{
    internal class AltaArticleReqHandler : AltaReqHandlerBase<Article, AltaArticleReq, AltaArticleRes>,
                IRequestHandler<AltaArticleReq, Result<AltaArticleRes>>
    {

        private ILogger<AltaArticleReqHandler> _logger;
        private IStringLocalizer<ArticlesTranslation> _myTrad;
        private IValidator<AltaArticleReq> _validator;


        /// <summary>
        /// Null until MainHandleAsync builds the article; while it is null, CreateSuccedResponse
        /// falls back to Guid.Empty, 0 and an empty CodiArticle.
        /// </summary>
        Article? registre = null;

        
        public AltaArticleReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                        IStringLocalizer<ArticlesTranslation> trad,
                        ILogger<AltaArticleReqHandler> logger,
                        IValidator<AltaArticleReq> validator) 
            : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");            
            _validator = validator ?? throw new ArgumentNullException("Validator not injected!"); 

            // Handle passes MainHandleDelegate on to ExecuteHandlerAsync, so it has to be assigned
            // here before any request arrives.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = "AltaArticleReqHandler";
        }

        public async Task<Result<AltaArticleRes>> Handle(AltaArticleReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        public async Task<Result<AltaArticleRes>> MainHandleAsync(AltaArticleReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // A failed validation returns with -1 before anything is added, so nothing is written
            // and the transaction is neither committed nor rolled back here.
            var validationResult = await _validator.ValidateAsync(req, default);
            if (!validationResult.IsValid)
            {
                return await FailedResponseAsync(-1);  
            }
            
            // 1 CREATE
            registre = CreateArticle(req);
            
            await ctx.AddAsync(registre);
            // The integer from SaveChangesAsync is kept in DbIResult because CreateFailedResponse
            // reads the field, not a parameter, to fill ResultCode.
            DbIResult = await ctx.SaveChangesAsync(cancellationToken);
            if (IsDbSuccess(DbIResult))
            {
                await tx.CommitAsync();
                return await SuccedResponseAsync();
            }
            await tx.RollbackAsync(); return await FailedResponseAsync(DbIResult);            
        }

        #region Private Methods
        /// <summary>
        /// Arguments are positional, so their order must match the Article constructor; the Id is
        /// always a new Guid and is never taken from the request.
        /// </summary>
        private Article CreateArticle(AltaArticleReq cmd)
        {
            return new Article(
                Guid.NewGuid(),
                cmd.CodiEmpresa,
                cmd.CodiArticle,
                cmd.NomArticle,
                cmd.NomReduit,
                cmd.CodiUnitatArticle,
                cmd.CodiFamilia,
                cmd.CodiTipusIva,
                cmd.CodiProveidor,
                cmd.CodiControlStock,
                cmd.ExistenciaMinima,
                cmd.QuantitatPedido,
                cmd.FactorConversio,
                cmd.CodiTipusArticle,
                cmd.CodiTipusSerial,
                cmd.CodiDisponibilitat,
                cmd.Observacio,
                cmd.TeEscandall,
                cmd.CodiCompteComptableCompra,
                cmd.CodiCompteComptableVenta,
                cmd.Actiu,
                cmd.CodiTipusEscandall);
        }
        #endregion Private Methods




        /// <summary>
        /// ResultCode 1 marks success; the key values come from registre, so they only describe the
        /// article once MainHandleAsync has set it.
        /// </summary>
        public override AltaArticleRes CreateSuccedResponse(string message) => new()
        {
            ResultCode = 1, ResultMessage = message,
            Id = registre is not null ? registre.Id : Guid.Empty,
            PkeysDto = new ArticlePkeysReq
            {
                CodiEmpresa = registre is not null ? registre.CodiEmpresa : 0,
	            CodiArticle = registre is not null ? registre.CodiArticle : "",
            }
        };
        
        public override AltaArticleRes CreateFailedResponse(string message) => new()
        {
            ResultCode = DbIResult, ResultMessage = message
        };

        /// <summary>
        /// Maps a numeric database result to a message key through DbResultsMap, then looks that
        /// key up in the ArticlesTranslation localizer.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

        public override void LogError(Exception ex, string message)
        {
            _logger.LogError(ex, message);
        }
    }
}
