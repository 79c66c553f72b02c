/*
 * Serves the grid of CBarra records under one article. It loads the rows with a MediatR query and
 * can delete a row straight from the grid. Both operations take the company code as a parameter,
 * so the grid passes the keys of the selected article and row rather than relying on the session.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI;
using System.Linq;
using MyApp.Articles.StdFormPlugin.Data.Responses;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class CBarraGridFacade : 
  BaseFacade, 
  ICBarraGridFacade
{
  private IMediator _mediator { get; set; }
  public CBarraGridFacade(IMediator mediator,
    IServiceProvider provider,
    IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService)
    : base(provider, ctxAccessor, sessioInfoService)
  {
    _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
    if (provider is null)
      throw new ArgumentNullException("ServiceProvider not injected!");
    if (ctxAccessor is null)
      throw new ArgumentNullException("HttpContextAccessor not injected!");
    if (sessioInfoService is null)
      throw new ArgumentNullException("SessioInfoService not injected!");
  }

  /// <summary>
  /// Only Data from the query's Result is returned, as an IQueryable the grid can query further.
  /// </summary>
  public async Task<IQueryable<ObtenirCBarresTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle)
  {
    var res = await _mediator.Send(new ObtenirCBarresTabularReq() { CodiEmpresa = codiEmpresa, CodiArticle = codiArticle });

    return res.Data;
  }

  /// <summary>
  /// Sends the same delete command as CBarraFormFacade.EliminarModelAsync, but with the caller's
  /// company code instead of the session's. The Result is returned as is.
  /// </summary>
  public async Task<Result<EliminarCBarraRes>> EliminarModelAsync(int codiEmpresa, string codiArticle, string codiCBarra)
  {
    return await _mediator.Send(new EliminarCBarraReq() 
      {
        CodiEmpresa = codiEmpresa,
        CodiArticle = codiArticle,
        CodiCBarra = codiCBarra

      });
  }

  public void Dispose()
  {
  }
}
