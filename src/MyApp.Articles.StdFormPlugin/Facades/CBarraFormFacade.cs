/*
 * Backs the form for one CBarra record of an article. It prepares models for create, edit and
 * clone, sends create, update and delete commands through MediatR, and fills the CBarra type
 * drop-down from a lookup service. Records are keyed by company, article code and CBarra code. A
 * new model is built in memory from the parent article's keys, while edit and clone models are
 * loaded by request.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using MyApp.Application.Features.TipusCBarraFeatures.Services;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;  //tipus resultat pipeline
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions.Infrastructure;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class CBarraFormFacade : 
  BaseFacade, 
  ICBarraFormFacade
{
  private IMediator _mediator { get; set; }
  private IMapper _mapper { get; set; }
  /// <summary>
  /// This is the only lookup service here, used for the CBarra type list.
  /// </summary>
  private IObtenirTipusCBarresSvc _obtenirTipusCBarresSvc { get; set; }

  public CBarraFormFacade(IMediator mediator,
    IServiceProvider provider,
    IMapper mapper,
    IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService,
    IObtenirTipusCBarresSvc obtenirTipusCBarresSvc)
    : base(provider, ctxAccessor, sessioInfoService)
  {
    _mediator = mediator ?? throw new Exception("Mediator not injected!");
    _mapper = mapper ?? throw new Exception("Mapper not injected!");
    if (provider is null)
      throw new ArgumentNullException("ServiceProvider not injected!");
    if (ctxAccessor is null)
      throw new ArgumentNullException("HttpContextAccessor not injected!");
    if (sessioInfoService is null)
      throw new ArgumentNullException("SessioInfoService not injected!");
    _obtenirTipusCBarresSvc = obtenirTipusCBarresSvc ?? throw new ArgumentNullException("TipusCBarraSvc not injected!");
  }
  /// <summary>
  /// No request is sent. The new model carries only the session's company and the parent article's
  /// code from rootPkeys; the other fields stay as CBarraModel initialises them, for the user to
  /// fill.
  /// </summary>
  public async Task<CBarraModel> InitAltaModelAsync(ArticlePkeysReq rootPkeys)
  {
    await Task.CompletedTask;
    return new()
    {
      CodiEmpresa = sessioDto.CodiEmpresa,
      CodiArticle = rootPkeys.CodiArticle,
    };
  }

  public async Task<CBarraModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra)
  {
    // Here the company is passed in by the caller, whereas InitAltaModelAsync and
    // EliminarModelAsync take it from the session.
    var res = await _mediator.Send(new ObtenirCBarraModificarReq() { CodiEmpresa = codiEmpresa, CodiArticle = codiArticle, CodiCBarra = codiCBarra});

    return res.Data;
  }

  public async Task<CBarraModel> InitClonarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra)
  {
    var response = await _mediator.Send(new ObtenirCBarraClonarReq() { CodiEmpresa = codiEmpresa, CodiArticle = codiArticle, CodiCBarra = codiCBarra });

    return response.Data;
  }

  public async Task<Result<AltaCBarraRes>> AltaModelAsync(CBarraModel model)
  {
    // AutoMapper maps the form model to the create command, and the full Result goes back to the
    // caller.
    return await _mediator.Send(_mapper.Map<AltaCBarraReq>(model));
  }
  public async Task<Result<ModificarCBarraRes>> ModificarModelAsync(CBarraModel model)
  {
    return await _mediator.Send(_mapper.Map<ModificarCBarraReq>(model));
  }

  public async Task<Result<EliminarCBarraRes>> EliminarModelAsync(CBarraModel model)
  {
    // The company comes from the session, while the article and CBarra codes come from the model.
    return await _mediator.Send(new EliminarCBarraReq() 
      {
        CodiEmpresa = sessioDto.CodiEmpresa,
        CodiArticle = model.CodiArticle,
        CodiCBarra = model.CodiCBarra

      });
  }

  public async Task<IList<TipusCBarraMinimalRes>> TipusCBarraCmbDataAsync()
  {
    return await _obtenirTipusCBarresSvc.GetTipusCBarresAsync();
  }
  public void Dispose()
  {
  }
}
