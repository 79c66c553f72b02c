/*
 * Backs the article edit form. It loads models for the create, edit and clone modes, and sends
 * create, update and delete commands through MediatR. It also fills the form's drop-down lists by
 * calling the injected query services directly, without MediatR. Several calls pass the company
 * code of the current session, read from sessioDto on the base facade, so callers supply only an
 * id or a model. A new model is built in memory with a director and builder rather than by a
 * request.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Articles.StdFormPlugin.Builders;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Application.Features.ArticleFeatures.Services;
using MyApp.Application.Features.EnumFeatures.Services;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Services;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;  //tipus resultat pipeline
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.FamiliaFeatures.Services;
using MyApp.Application.Features.TipusIvaFeatures.Services;
using MyApp.Application.Features.ProveidorFeatures.Services;
using MyApp.Application.Features.TipusArticleFeatures.Services;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Services;
using MyApp.Common.Enums;
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class ArticleFormFacade : 
  BaseFacade, 
  IArticleFormFacade
{
  private IMediator _mediator { get; set; }
  private IMapper _mapper { get; set; }

  /// <summary>
  /// These query services serve the existence check and the drop-down lists. Each one is required
  /// and is checked in the constructor.
  /// </summary>
  private IObtenirArticlesSvc _obtenirArticlesSvc { get; set; }
  private IObtenirEnumsSvc _obtenirEnumSvc { get; set; }
  private IObtenirUnitatsArticleSvc _obtenirUnitatsArticleSvc { get; set; }
  private IObtenirFamiliesSvc _obtenirFamiliesSvc { get; set; }
  private IObtenirTipusIvasSvc _obtenirTipusIvasSvc { get; set; }
  private IObtenirProveidorsSvc _obtenirProveidorsSvc { get; set; }
  private IObtenirTipusArticlesSvc _obtenirTipusArticlesSvc { get; set; }
  private IObtenirComptesSvc _obtenirComptesSvc { get; set; }
  public ArticleFormFacade(IMediator mediator, IMapper mapper,
    IServiceProvider provider,
    IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService,
    IObtenirArticlesSvc obtenirArticlesSvc,
    IObtenirEnumsSvc obtenirEnumSvc,
    IObtenirUnitatsArticleSvc obtenirUnitatsArticleSvc,
    IObtenirFamiliesSvc obtenirFamiliesSvc,
    IObtenirTipusIvasSvc obtenirTipusIvasSvc,
    IObtenirProveidorsSvc obtenirProveidorsSvc,
    IObtenirTipusArticlesSvc obtenirTipusArticlesSvc,
    IObtenirComptesSvc obtenirComptesSvc)
    : base(provider, ctxAccessor, sessioInfoService)
  {
    // Every dependency is checked when the facade is constructed, so an unregistered service fails
    // at creation rather than on the first form action.
    _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
    _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
    if (provider is null)
      throw new ArgumentNullException("ServiceProvider not injected!");
    if (ctxAccessor is null)
      throw new ArgumentNullException("HttpContextAccessor not injected!");
    if (sessioInfoService is null)
      throw new ArgumentNullException("SessioInfoService not injected!");
    _obtenirArticlesSvc = obtenirArticlesSvc ?? throw new ArgumentNullException("ArticlesSvc not injected!");
    _obtenirEnumSvc = obtenirEnumSvc ?? throw new ArgumentNullException("EnumSvc not injected!");
    _obtenirUnitatsArticleSvc = obtenirUnitatsArticleSvc ?? throw new ArgumentNullException("UnitatsArticleSvc not injected!");
    _obtenirFamiliesSvc = obtenirFamiliesSvc ?? throw new ArgumentNullException("FamiliesSvc not injected!");
    _obtenirTipusIvasSvc = obtenirTipusIvasSvc ?? throw new ArgumentNullException("TipusIvasSvc not injected!");
    _obtenirProveidorsSvc = obtenirProveidorsSvc ?? throw new ArgumentNullException("ProveidorsSvc not injected!");
    _obtenirTipusArticlesSvc = obtenirTipusArticlesSvc ?? throw new ArgumentNullException("TipusArticlesSvc not injected!");
    _obtenirComptesSvc = obtenirComptesSvc ?? throw new ArgumentNullException("ComptesSvc not injected!");
  }

  /// <summary>
  /// The session's company code is sent together with the id, so the caller passes only the id.
  /// </summary>
  public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
  {      
    return await _obtenirArticlesSvc.GetRegistreExisteixPerSessioAsync(sessioDto.CodiEmpresa, id);
  }

  public async Task<ArticleModel> InitAltaModelAsync()
  {
    // Nothing here awaits real work; awaiting a completed task keeps this method async like the
    // other Init methods.
    await Task.CompletedTask;
    ArticleModelDirector articleModelDirector = new();
    ArticleModelBuilder articleModelBuilder = new();

    //amb dades de treball
    articleModelBuilder.AssignaDadesTreball(sessioDto.CodiEmpresa);
    // The builder already holds the session's company code when it is attached, so the director's
    // BuildMinimal runs on a builder that carries the working data.
    articleModelDirector.Builder = articleModelBuilder;
    //minim
    articleModelDirector.BuildMinimal(true);
    // The finished model is read from the builder; the director only drives the build steps
    // through its Builder property.
    return articleModelBuilder.GetModel();
  }

  public async Task<ArticleModel> InitModificarModelAsync(Guid id)
  {
    // The handler returns a Result, and only its Data (the model to edit) reaches the caller.
    var res = await _mediator.Send(new ObtenirArticleModificarReq() { Id = id });

    return res.Data;
  }

  public async Task<ArticleModel> InitClonarModelAsync(Guid id)
  {
    // Follows the same path as InitModificarModelAsync but uses the clone request; the model comes
    // from that request's handler.
    var response = await _mediator.Send(new ObtenirArticleClonarReq() { Id = id });

    return response.Data;
  }

  public async Task<Result<AltaArticleRes>> AltaModelAsync(ArticleModel model)
  {
    // AutoMapper turns the form model into the create command. The whole Result is returned so the
    // form can read the outcome.
    return await _mediator.Send(_mapper.Map<AltaArticleReq>(model));
  }
  public async Task<Result<ModificarArticleRes>> ModificarModelAsync(ArticleModel model)
  {
    // Uses the same path as AltaModelAsync, with the update command.
    return await _mediator.Send(_mapper.Map<ModificarArticleReq>(model));
  }

  public async Task<Result<EliminarArticleRes>> EliminarModelAsync(ArticleModel model)
  {
    // The delete command is built by hand. The company comes from the session, not from the model,
    // and only CodiArticle is taken from model.
    return await _mediator.Send(new EliminarArticleReq() 
      {
        CodiEmpresa = sessioDto.CodiEmpresa,
        CodiArticle = model.CodiArticle
      });
  }

  /// <summary>
  /// The drop-down loaders below are one-line pass-throughs. Those that pass sessioDto.CodiEmpresa
  /// are scoped by the session's company; the others take no company argument.
  /// </summary>
  public async Task<List<UnitatArticleMinimalRes>> UnitatArticleCmbDataAsync()
  {
    return await _obtenirUnitatsArticleSvc.GetUnitatsArticleAsync();
  }

  public async Task<List<FamiliaMinimalRes>> FamiliaCmbDataAsync()
  {
    return await _obtenirFamiliesSvc.GetFamiliesPerEmpresaAsync(sessioDto.CodiEmpresa);
  }

  public async Task<List<TipusIvaMinimalRes>> TipusIvaCmbDataAsync()
  {
    return await _obtenirTipusIvasSvc.GetTipusIvasMinimalAsync();
  }

  public async Task<IEnumerable<ProveidorMinimalRes>> ProveidorCmbDataAsync()
  {
    return await _obtenirProveidorsSvc.GetProveidorsMinimalPerEmpresaAsync(sessioDto.CodiEmpresa);
  }

  public async Task<List<TipusArticleMinimalRes>> TipusArticleCmbDataAsync()
  {
    return await _obtenirTipusArticlesSvc.GetTipusArticlesAsync();
  }

  /// <summary>
  /// This and the next two loaders all read their lists from the same enum service.
  /// </summary>
  public async Task<List<MyApp.Common.Enums.SNTypeWrapper>> SNCmbDataAsync()
  {
    return await _obtenirEnumSvc.GetSNMinimalAsync();
  }

  public async Task<List<TipusSerialTypeWrapper>> TipusSerialCmbDataAsync()
  {
    return await _obtenirEnumSvc.GetTipusSerialMinimalAsync();
  }

  public async Task<List<TipusEscandallTypeWrapper>> TipusEscandallCmbDataAsync()
  {
    return await _obtenirEnumSvc.GetTipusEscandallAsync();
  }

  #region AccountsWrapper
  /// <summary>
  /// The purchase and sales account lists differ only in the group code sent with the company:
  /// "600" here and "700" in ComptesVentaCmbDataAsync.
  /// </summary>
  public async Task<List<CompteMinimalRes>> ComptesCompraCmbDataAsync()
  {
    return await _obtenirComptesSvc.GetGroupMinimalAsync(sessioDto.CodiEmpresa, "600");
  }
  public async Task<List<CompteMinimalRes>> ComptesVentaCmbDataAsync()
  {
    return await _obtenirComptesSvc.GetGroupMinimalAsync(sessioDto.CodiEmpresa, "700");
  }

  public async Task<CompteMinimalRes?> GetCompteCmbDataAsync(string codiCompte)
  {
    var result = await _obtenirComptesSvc.GetCompteMinimalAsync(sessioDto.CodiEmpresa, codiCompte);
    // The service answers with a list. The first entry is returned, or null when the list is
    // empty, which is why the return type is nullable.
    return result.FirstOrDefault();
  }
  #endregion

  public async Task<List<DisponibilitatTypeWrapper>> DisponibilitatCmbDataAsync()
  {
    return await _obtenirEnumSvc.GetDisponibilitatMinimalAsync();
  }

  /// <summary>
  /// Does nothing; the facade does not dispose the services it holds.
  /// </summary>
  public void Dispose()
  {
  }
}
