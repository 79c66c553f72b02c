/*
 * Renders a tab that only outputs the RenderFragment provided by its base class, at sequence zero,
 * adding no other markup or components.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.BlazorComponents;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;

namespace MyApp.Articles.StdFormPlugin.Components;

public class ArticleFormProveidorPreuEspecialTab : ArticleFormProveidorPreuEspecialTabBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddContent(0, RenderFragment);
    }
}
