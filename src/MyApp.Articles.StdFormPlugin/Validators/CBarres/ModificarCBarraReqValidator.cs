/*
 * Validates a barcode change request: the company and type codes must be above zero, and the
 * article code must hold a non-whitespace character, with localized messages.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.App.Translations;

namespace MyApp.Articles.StdFormPlugin.Validators.CBarres;

public class ModificarCBarraReqValidator : AbstractValidator<ModificarCBarraReq>
{
    public ModificarCBarraReqValidator(IStringLocalizer<ArticlesTranslation> localizer)
    {
        RuleFor(request => request.CodiEmpresa)
            .GreaterThan(0)
            .WithMessage(x => localizer["Empresa és un camp obligatori!"]!);

        RuleFor(request => request.CodiArticle)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Article és un camp obligatori!"]!);

        // A type code of 0 is treated as not chosen and fails.
        RuleFor(request => request.CodiTipusCBarra)
            .GreaterThan(0)
            .WithMessage(x => localizer["Tipus és un camp obligatori!"]!);
    }
}
