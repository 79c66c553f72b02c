/*
 * Checks an EliminarCBarraReq. The company code must be greater than zero, and both the article
 * code and the CodiCBarra code must not be blank. Failure messages are localized through the
 * articles translation localizer, keyed by their Catalan text.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.App.Translations;

namespace MyApp.Articles.StdFormPlugin.Validators.CBarres;

public class EliminarCBarraReqValidator : AbstractValidator<EliminarCBarraReq>
{
  public EliminarCBarraReqValidator(
    IStringLocalizer<ArticlesTranslation> localizer
  )
  {
    RuleFor( request => request.CodiEmpresa ).GreaterThan( 0 ).WithMessage( localizer[ "Empresa és un camp obligatori!" ] );
    RuleFor( request => request.CodiArticle ).Must( x => !string.IsNullOrWhiteSpace( x ) ).WithMessage( localizer[ "Article és un camp obligatori!" ] );
    // CodiCBarra gets the same non-blank check as the article code, so null, "" or spaces all
    // fail.
    RuleFor( request => request.CodiCBarra ).Must( x => !string.IsNullOrWhiteSpace( x ) ).WithMessage( localizer[ "Article és un camp obligatori!" ] );
  }
}
