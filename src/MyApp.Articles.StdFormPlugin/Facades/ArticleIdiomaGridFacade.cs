/*
 * Supplies the rows for the grid of an article's translations. It sends one MediatR query keyed by
 * company and article code and returns the data as an IQueryable, so the grid can compose further
 * queries on it.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Facade.UI;
using System.Linq;
using MyApp.Articles.StdFormPlugin.Data.Responses;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class ArticleIdiomaGridFacade : 
  BaseFacade, 
  IArticleIdiomaGridFacade
{
  private IMediator _mediator { get; set; }
  public ArticleIdiomaGridFacade(IMediator mediator,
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
  /// The company code is a parameter here and is not read from the session. Only Data is returned
  /// from the Result.
  /// </summary>
  public async Task<IQueryable<ObtenirArticleIdiomesTabularRes>> LoadDataSourceAsync(int codiEmpresa, string codiArticle)
  {
    var res = await _mediator.Send(new ObtenirArticleIdiomesTabularReq() { CodiEmpresa = codiEmpresa, CodiArticle = codiArticle });

    return res.Data;
  }

  public void Dispose()
  {
  }
}
