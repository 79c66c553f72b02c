// The Razor compiler's type-inference helper for the four AdsSpinEdit calls of ExistenciaMagatzemForm.razor.cs.
namespace __Blazor.MyApp.Articles.StdFormPlugin.Components.ExistenciaMagatzemForm
{
    #line hidden
    /// <summary>
    /// Holds one method per AdsSpinEdit call site. Each method writes a single component frame into
    /// the builder, and C# infers TValue from the arguments, so the caller never names the type.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TValue appears in three parameters: __arg3 as TValue, __arg4 as
        /// EventCallback&lt;TValue&gt; and __arg5 as Expression&lt;Func&lt;TValue&gt;&gt;. All
        /// three must agree on one type, or the call does not compile. For example, binding a
        /// decimal field makes TValue decimal.
        /// </summary>
        public static void CreateAdsSpinEdit_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        // Every parameter must be added between this open and the CloseComponent below. The
        // sequence numbers __seq0 to __seq5 identify each parameter for render-tree diffing, so
        // each call site passes the same constants on every render.
        __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<TValue>>(seq);
        // "name" goes in as a plain string key, so a rename in AdsSpinEdit is not caught here,
        // unlike the parameters written with nameof.
        __builder.AddComponentParameter(__seq0, "name", __arg0);
        // Only methods _0 and _1 pass ShowSpinButtons, as a bool.
        __builder.AddComponentParameter(__seq1, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ShowSpinButtons), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ReadOnly), __arg2);
        // Value, ValueChanged and ValueExpression together carry the two-way binding: the current
        // value, the callback that receives a new TValue, and the expression of the bound member.
        __builder.AddComponentParameter(__seq3, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ValueChanged), __arg4);
        // Added under a string literal rather than nameof, so the key is not checked against
        // AdsSpinEdit's members.
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        // Closes the frame opened with seq; without it, the frames written next would nest inside
        // this component.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Has the same body as _0. It exists so that a second call site gets its own TValue
        /// inference.
        /// </summary>
        public static void CreateAdsSpinEdit_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "name", __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ShowSpinButtons), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ReadOnly), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Differs from _0 and _1 only in its second argument: a string sent as DisplayFormat
        /// instead of a bool sent as ShowSpinButtons.
        /// </summary>
        public static void CreateAdsSpinEdit_2<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "name", __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.DisplayFormat), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ReadOnly), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Has the same shape as _2, with a string DisplayFormat, for the fourth call site.
        /// </summary>
        public static void CreateAdsSpinEdit_3<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "name", __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.DisplayFormat), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ReadOnly), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::MyApp.BlazorComponents.AdsSpinEdit<TValue>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
    }
}
