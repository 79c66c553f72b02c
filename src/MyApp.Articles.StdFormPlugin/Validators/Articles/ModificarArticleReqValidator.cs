/*
 * Validates an article update request. Name lengths are capped, while supplier, unit type, family,
 * VAT type and the purchase and sales account codes are required. Text codes must be non-blank and
 * numeric codes must be above zero. All rules run, and each failure adds its own localized
 * message.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.App.Translations;

namespace MyApp.Articles.StdFormPlugin.Validators.Articles;

public class ModificarArticleReqValidator : AbstractValidator<ModificarArticleReq>
{
    public ModificarArticleReqValidator(IStringLocalizer<ArticlesTranslation> localizer)
    {
        // A 41-character name fails and 40 passes. A null name passes, since FluentValidation's
        // length check skips null values.
        RuleFor(request => request.NomArticle)
            .MaximumLength(40)
            .WithMessage(x => localizer["Màxim 40 caràcters"]);
        
        // Same length rule with a 20-character cap, so a 21-character NomReduit is rejected.
        RuleFor(request => request.NomReduit)
            .MaximumLength(20)
            .WithMessage(x => localizer["Màxim 20 caràcters"]);
        
        RuleFor(request => request.CodiProveidor)
            .GreaterThan(0)
            .WithMessage(x => localizer["Proveïdor habitual és un camp obligatori!"]);
        
        RuleFor(request => request.CodiUnitatArticle)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Tipus unitat és un camp obligatori!"]);
        
        RuleFor(request => request.CodiFamilia)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Familia és un camp obligatori!"]);
        
        // A code of 0 fails here, as with the supplier code.
        RuleFor(request => request.CodiTipusIva)
            .GreaterThan(0)
            .WithMessage(x => localizer["Tipus IVA és un camp obligatori!"]);
        
        RuleFor(request => request.CodiCompteComptableCompra)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Compta de compres és un camp obligatori!"]);
        
        // Whitespace-only account codes fail just like empty ones.
        RuleFor(request => request.CodiCompteComptableVenta)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Compta de ventes és un camp obligatori!"]);
    }
}
