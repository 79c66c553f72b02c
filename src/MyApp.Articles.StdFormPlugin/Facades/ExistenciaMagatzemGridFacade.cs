/*
 * Fetches the ObtenirExistenciaMagatzemsTabularRes rows for one company and article code through a
 * single MediatR request. It returns them as the IQueryable held in the reply's Data.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Facade.UI;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class ExistenciaMagatzemGridFacade : BaseFacade,
  IExistenciaMagatzemGridFacade {

  private IMediator _mediator { get; set; }

  public ExistenciaMagatzemGridFacade(IMediator mediator, IServiceProvider provider,
     IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService) : base(provider, ctxAccessor, sessioInfoService) {
    // The base constructor has already received provider, ctxAccessor and sessioInfoService before
    // these checks run.
    _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
    if (provider == null)
      throw new ArgumentNullException("ServiceProvider not injected!");
    if (ctxAccessor == null)
      throw new ArgumentNullException("HttpContextAccessor not injected!");
    if (sessioInfoService is null)
      throw new ArgumentNullException("SessioInfoService not injected!");
  }

  public async Task<IQueryable<ObtenirExistenciaMagatzemsTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle) {
    var result = await _mediator.Send(new ObtenirExistenciaMagatzemsTabularReq(){CodiEmpresa = codiEmpresa,CodiArticle = codiArticle});
    // Returns only Data, so the caller gets the query without the reply's other fields.
    return result.Data;
  }

  /// <summary>
  /// Hides the base Dispose with an empty body; a call through a base-class reference still runs
  /// the base version.
  /// </summary>
  public new void Dispose() {
  }
}
