/*
 * Renders a form layout item captioned "Últim preu cost" holding a read-only decimal spin edit
 * with four decimals and no spin buttons, then appends the base class's RenderFragment below it.
 * The editor is bound two-way to UltimPreuCost through Value, ValueChanged and ValueExpression.
 */
using MyApp.BlazorComponents;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;

namespace MyApp.Articles.StdFormPlugin.Components;

public class ArticleFormTarifaTab : ArticleFormTarifaTabBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsFormLayoutItem>(0);
        builder.AddComponentParameter(1, "Caption", "Últim preu cost");
        builder.AddComponentParameter(2, "ColSpanMd", 1);
        // ChildContent takes the layout item's context object but ignores it, and builds the spin
        // edit with the inner builder.
        builder.AddAttribute(3, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsSpinEdit<decimal>>(4);
            itemBuilder.AddComponentParameter(5, "DisplayFormat", "n4");
            itemBuilder.AddComponentParameter(6, "ReadOnly", true);
            itemBuilder.AddComponentParameter(7, "ShowSpinButtons", false);
            itemBuilder.AddComponentParameter(8, "Value", UltimPreuCost);
            itemBuilder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal value) => UltimPreuCost = value));
            itemBuilder.AddComponentParameter(10, "ValueExpression", (Expression<Func<decimal>>)(() => UltimPreuCost));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        // Line breaks separate the layout item from the base content.
        builder.AddMarkupContent(11, "\r\n\r\n");
        builder.AddContent(12, RenderFragment);
    }
}
