/*
 * Checks a ModificarExistenciaMagatzemReq with the same rules as ExistenciaMagatzemModelValidator.
 * Company and warehouse codes must be above zero, and the article code must not be blank. Messages
 * are resolved through the articles translation localizer.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.App.Translations;

namespace MyApp.Articles.StdFormPlugin.Validators.ExistenciaMagatzems;

public class ModificarExistenciaMagatzemReqValidator : AbstractValidator<ModificarExistenciaMagatzemReq>
{
  public ModificarExistenciaMagatzemReqValidator(
    IStringLocalizer<ArticlesTranslation> localizer
  )
  {
    RuleFor( request => request.CodiEmpresa ).GreaterThan( 0 ).WithMessage( localizer[ "Empresa és un camp obligatori!" ] );
    // The Must lambda accepts only codes with at least one non-whitespace character.
    RuleFor( request => request.CodiArticle ).Must( x => !string.IsNullOrWhiteSpace( x ) ).WithMessage( localizer[ "Article és un camp obligatori!" ] );
    RuleFor( request => request.CodiMagatzem ).GreaterThan( 0 ).WithMessage( localizer[ "Magatzem és un camp obligatori!" ] );
  }
}
