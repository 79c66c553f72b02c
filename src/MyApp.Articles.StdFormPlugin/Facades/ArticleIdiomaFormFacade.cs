/*
 * Loads and saves one translation of an article, keyed by company, article code and language code,
 * through MediatR. The model is fetched with a query request and written back by mapping it to an
 * update command. This facade has no create or delete. The company code comes from the caller, not
 * from the session.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Facades;

public class ArticleIdiomaFormFacade : 
  BaseFacade, 
  IArticleIdiomaFormFacade
{
  private IMediator _mediator { get; set; }
  private IMapper _mapper { get; set; }

  public ArticleIdiomaFormFacade(IMediator mediator,
    IServiceProvider provider,
    IMapper mapper,
    IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService)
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
  }
  public async Task<ArticleIdiomaModel> InitModificarModelAsync(int codiEmpresa, string codiArticle, string codiIdioma)
  {
    // All three keys come from the caller. Only the model in Data is returned from the Result.
    var res = await _mediator.Send(new ObtenirArticleIdiomaModificarReq() { CodiEmpresa = codiEmpresa, CodiArticle = codiArticle, CodiIdioma = codiIdioma });

    return res.Data;
  }

  public async Task<Result<ModificarArticleIdiomaRes>> ModificarModelAsync(ArticleIdiomaModel model)
  {
    // AutoMapper builds the update command from the edited model, and the Result goes back
    // unchanged.
    return await _mediator.Send(_mapper.Map<ModificarArticleIdiomaReq>(model));
  }

  public void Dispose()
  {
  }
}
