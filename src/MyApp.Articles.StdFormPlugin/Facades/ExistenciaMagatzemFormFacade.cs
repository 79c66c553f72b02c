/*
 * Loads an ExistenciaMagatzemModel through MediatR by company, article and magatzem codes. It
 * later maps an edited model to a ModificarExistenciaMagatzemReq with AutoMapper and sends it, so
 * a form can load, edit and submit the same object type.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Facade.UI;
using AutoMapper;
using static MyApp.Facade.UI.Abstractions.Infrastructure.IModificarFormFacade<MyApp.Articles.StdFormPlugin.Data.Responses.ModificarExistenciaMagatzemRes, MyApp.Articles.StdFormPlugin.Data.Models.ExistenciaMagatzemModel>;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class ExistenciaMagatzemFormFacade : BaseFacade,
  IExistenciaMagatzemFormFacade {

  private IMediator _mediator { get; set; }
  private IMapper _mapper { get; set; }

  public ExistenciaMagatzemFormFacade(IMediator mediator, IServiceProvider provider, IMapper mapper,
     IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService) : base(provider, ctxAccessor, sessioInfoService) {
    // The base constructor has already run with provider, ctxAccessor and sessioInfoService before
    // any of these checks execute.
    _mediator = mediator ?? throw new Exception("Mediator not injected!");
    _mapper = mapper ?? throw new Exception("Mapper not injected!");
    if (provider == null)
      throw new ArgumentNullException("ServiceProvider not injected!");
    if (ctxAccessor == null)
      throw new ArgumentNullException("HttpContextAccessor not injected!");
    if (sessioInfoService is null)
      throw new ArgumentNullException("SessioInfoService not injected!");
  }

  public async Task<ExistenciaMagatzemModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, int codiMagatzem) {
    var result = await _mediator.Send(new ObtenirExistenciaMagatzemModificarReq(){CodiEmpresa = codiEmpresa,CodiArticle = codiArticle,CodiMagatzem = codiMagatzem});
    // Only the Data of the reply reaches the caller; any other fields of the mediator response are
    // dropped here.
    return result.Data;
  }

  public async Task<Result<ModificarExistenciaMagatzemRes>> ModificarModelAsync(ExistenciaMagatzemModel model) {
    // The reply is passed back unchanged, so the caller receives the whole Result wrapper, not
    // just its data.
    return await _mediator.Send(_mapper.Map<ModificarExistenciaMagatzemReq>(model));
  }

  /// <summary>
  /// Hides the base Dispose with an empty body; a call through a base-class reference still runs
  /// the base version.
  /// </summary>
  public new void Dispose() {
  }
}
