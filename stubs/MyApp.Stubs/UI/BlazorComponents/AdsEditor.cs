// Stand-in helper of the ERP's editors (MyApp.BlazorComponents, not available here): writes a new value through
// the editor's XxxChanged callback, then tells the cascading EditContext which field changed.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MyApp.BlazorComponents
{
  internal static class AdsEditor
  {
    /// <summary>The field's XxxExpression reaches the editor as an extra attribute: when it is a lambda (compiled
    /// components pass one) the EditContext is told the field changed; markup that gives it as text is left as it is.</summary>
    public static async Task ChangeAsync<T>(EditContext editContext, EventCallback<T> changed,
      IReadOnlyDictionary<string, object> attributes, string expressionName, T value)
    {
      await changed.InvokeAsync(value);
      if (editContext != null && attributes != null && attributes.TryGetValue(expressionName, out var expression)
          && expression is Expression<Func<T>> accessor)
        editContext.NotifyFieldChanged(FieldIdentifier.Create(accessor));
    }

    /// <summary>The extra attributes that belong on the HTML element (not the XxxExpression ones).</summary>
    public static IReadOnlyDictionary<string, object> HtmlAttributes(IReadOnlyDictionary<string, object> attributes) =>
      attributes?.Where(a => !a.Key.EndsWith("Expression")).ToDictionary(a => a.Key, a => a.Value);
  }
}
