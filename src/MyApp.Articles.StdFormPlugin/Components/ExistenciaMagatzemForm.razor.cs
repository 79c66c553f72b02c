/*
 * Shows an edit form in a popup for a warehouse stock record (warehouse, stock, minimum, maximum,
 * location). The component holds no state of its own: it reads values from `Controller` and
 * `Controller.EditModel` and passes every user event back to `Controller`. Apart from a style
 * block, nothing is drawn unless `Controller` and its `EditModel` are both non-null. The popup
 * holds a loading panel around an `EditForm` with FluentValidation, one tab of fields, a toolbar
 * and a validation flyout. A second message popup, shown when the controller says so, asks the
 * user to confirm leaving without saving.
 */
using System.Linq.Expressions;
using __Blazor.MyApp.Articles.StdFormPlugin.Components.ExistenciaMagatzemForm;
using Blazored.FluentValidation;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Navigation;

namespace MyApp.Articles.StdFormPlugin.Components;

/// <summary>
/// Takes its `Controller` from `ExistenciaMagatzemFormBase`. All behaviour and data below are
/// reached through that member.
/// </summary>
public class ExistenciaMagatzemForm : ExistenciaMagatzemFormBase
{
    /// <summary>
    /// The integer passed to each builder call is a sequence number that Blazor's diffing uses to
    /// match frames between renders. Each call site keeps a fixed number, and the numbers rise in
    /// source order. A new element needs a new, unused number; renumbering existing calls breaks
    /// that matching.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // A `<style>` element applies to the whole page while it is rendered. So this rule widens
        // every DevExpress modal popup to at most 800px, not just this one. It is emitted before
        // the null check, so it is present even when the form is not.
        __builder.AddMarkupContent(0, "<style>\r\n    .dxbl-modal > .dxbl-modal-root > .dxbl-popup {\r\n        max-width: 800px !important;\r\n    }\r\n</style>");
        // Every lambda below reads `Controller.EditModel` members with no null check of its own
        // and relies on this guard.
        if (Controller != null && Controller.EditModel != null)
        {
            // Visibility of the whole form is decided by `Controller.GetPopupVisible()`. The
            // component never sets it directly.
            __builder.OpenComponent<AdsFormPopup>(1);
            __builder.AddComponentParameter(2, "Visible", Controller.GetPopupVisible());
            __builder.AddComponentParameter(3, "HeaderText", Controller.BuscarTrad("Magatzems"));
            // Closing the popup is handled by `Controller.PopupClosingAsync`, which receives the
            // DevExpress closing event arguments.
            __builder.AddComponentParameter(4, "OnClosing", EventCallback.Factory.Create<PopupClosingEventArgs>(this, Controller.PopupClosingAsync));
            // `HandleValidSubmitAsync` is used with two signatures: here with a `bool` for the
            // popup's save callback, and on the `EditForm` with an `EditContext`. Saving can
            // therefore start from either place.
            __builder.AddComponentParameter(5, "OnSaving", EventCallback.Factory.Create<bool>(this, Controller.HandleValidSubmitAsync));
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) => {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "m-1");
                // While `Controller.IsLoadingForm` is true the panel is shown. With
                // `IsContentVisible` false, the form inside is hidden until loading ends.
                __builder2.OpenComponent<DxLoadingPanel>(9);
                __builder2.AddComponentParameter(10, "Visible", Controller.IsLoadingForm);
                __builder2.AddComponentParameter(11, "Text", Controller.BuscarTrad("Carregant"));
                __builder2.AddComponentParameter(12, "CssClass", "w-100 h-75");
                __builder2.AddComponentParameter(13, "IsContentVisible", false);
                __builder2.AddAttribute(14, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder3) => {
                    // Because both `OnValidSubmit` and `OnInvalidSubmit` are set, the `EditForm`
                    // validates `EditModel` on submit and calls exactly one of the two handlers.
                    __builder3.OpenComponent<EditForm>(15);
                    __builder3.AddComponentParameter(16, "name", "existenciamagatzem_form");
                    __builder3.AddComponentParameter(17, "Model", Controller.EditModel);
                    __builder3.AddComponentParameter(18, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
                    __builder3.AddComponentParameter(19, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
                    __builder3.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)((EditContext EditFormContext) => (RenderFragment)((RenderTreeBuilder __builder4) => {
                        __builder4.OpenComponent<DxFormLayout>(21);
                        __builder4.AddComponentParameter(22, "CaptionPosition", CaptionPosition.Horizontal);
                        __builder4.AddComponentParameter(23, "CssClass", "w-100");
                        __builder4.AddAttribute(24, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder5) => {
                            // With assembly scanning disabled, the FluentValidation validator for
                            // the model has to be resolved from the service container for
                            // validation to run.
                            __builder5.OpenComponent<FluentValidationValidator>(25);
                            __builder5.AddComponentParameter(26, "DisableAssemblyScanning", true);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(27, "\r\n\r\n                        ");
                            __builder5.OpenComponent<DxFormLayoutTabPages>(28);
                            // The tab index is bound both ways. The callback writes the selected
                            // tab back to `Controller`, so the selection survives re-renders that
                            // rebuild this tree.
                            __builder5.AddComponentParameter(29, "ActiveTabIndex", Controller.ActiveTabIndex);
                            __builder5.AddComponentParameter(30, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => Controller.ActiveTabIndex = value));
                            __builder5.AddAttribute(31, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder6) => {
                                // This tab holds all five fields.
                                __builder6.OpenComponent<DxFormLayoutTabPage>(32);
                                __builder6.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Existencies"));
                                __builder6.AddAttribute(34, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder7) => {
                                    __builder7.OpenComponent<AdsFormLayoutItem>(35);
                                    __builder7.AddComponentParameter(36, "Caption", Controller.BuscarTrad("Magatzem"));
                                    __builder7.AddComponentParameter(37, "ColSpanMd", 2);
                                    __builder7.AddAttribute(38, "ChildContent", (RenderFragment<object>)((context) => (RenderFragment)((RenderTreeBuilder __builder8) => {
                                        // Binds the warehouse code with value, change callback and
                                        // value expression. The expression lets validation
                                        // messages be tied to `CodiMagatzem`. The field is locked
                                        // by `GetIsCodiReadOnly()`, not by the general form
                                        // read-only flag used for the minimum, maximum and
                                        // location fields.
                                        TypeInference.CreateAdsSpinEdit_0<int>(__builder8, 39, 40, "codimagatzem_spinedit", 41, false, 42, Controller.GetIsCodiReadOnly(), 43, Controller.EditModel.CodiMagatzem, 44, EventCallback.Factory.Create<int>(this, value => Controller.EditModel.CodiMagatzem = value), 45, () => Controller.EditModel.CodiMagatzem);
                                    } )));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(46, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<AdsFormLayoutItem>(47);
                                    __builder7.AddComponentParameter(48, "Caption", Controller.BuscarTrad("Existencia"));
                                    __builder7.AddComponentParameter(49, "ColSpanMd", 2);
                                    __builder7.AddAttribute(50, "ChildContent", (RenderFragment<object>)((context) => (RenderFragment)((RenderTreeBuilder __builder8) => {
                                        // The stock quantity uses the same `GetIsCodiReadOnly()`
                                        // rule as the warehouse code. It is therefore locked or
                                        // editable together with that field, independently of
                                        // `GetIsFormReadOnly()`.
                                        TypeInference.CreateAdsSpinEdit_1<int>(__builder8, 51, 52, "existencia_spinedit", 53, false, 54, Controller.GetIsCodiReadOnly(), 55, Controller.EditModel.Existencia, 56, EventCallback.Factory.Create<int>(this, value => Controller.EditModel.Existencia = value), 57, () => Controller.EditModel.Existencia);
                                    } )));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(58, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<AdsFormLayoutItem>(59);
                                    __builder7.AddComponentParameter(60, "Caption", Controller.BuscarTrad("Ex. mínima"));
                                    __builder7.AddComponentParameter(61, "ColSpanMd", 2);
                                    __builder7.AddAttribute(62, "ChildContent", (RenderFragment<object>)((context) => (RenderFragment)((RenderTreeBuilder __builder8) => {
                                        // The minimum stock is an `int` bound like the fields
                                        // above. It is editable unless
                                        // `Controller.GetIsFormReadOnly()` returns true.
                                        TypeInference.CreateAdsSpinEdit_2<int>(__builder8, 63, 64, "exminima_spinedit", 65, "N2", 66, Controller.GetIsFormReadOnly(), 67, Controller.EditModel.ExistenciaMinima, 68, EventCallback.Factory.Create<int>(this, value => Controller.EditModel.ExistenciaMinima = value), 69, () => Controller.EditModel.ExistenciaMinima);
                                    } )));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(70, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<AdsFormLayoutItem>(71);
                                    __builder7.AddComponentParameter(72, "Caption", Controller.BuscarTrad("Ex. màxima"));
                                    __builder7.AddComponentParameter(73, "ColSpanMd", 2);
                                    __builder7.AddAttribute(74, "ChildContent", (RenderFragment<object>)((context) => (RenderFragment)((RenderTreeBuilder __builder8) => {
                                        // The maximum stock follows the same binding and read-only
                                        // rule as the minimum.
                                        TypeInference.CreateAdsSpinEdit_3<int>(__builder8, 75, 76, "exmaxima_spinedit", 77, "N2", 78, Controller.GetIsFormReadOnly(), 79, Controller.EditModel.ExistenciaMaxima, 80, EventCallback.Factory.Create<int>(this, value => Controller.EditModel.ExistenciaMaxima = value), 81, () => Controller.EditModel.ExistenciaMaxima);
                                    } )));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(82, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<AdsFormLayoutItem>(83);
                                    __builder7.AddComponentParameter(84, "Caption", Controller.BuscarTrad("Ubicació"));
                                    // The location field spans 4 medium-width columns, against 2
                                    // for each numeric field.
                                    __builder7.AddComponentParameter(85, "ColSpanMd", 4);
                                    __builder7.AddAttribute(86, "ChildContent", (RenderFragment<object>)((context) => (RenderFragment)((RenderTreeBuilder __builder8) => {
                                        // Text, `TextChanged` and `TextExpression` form the
                                        // two-way binding for `Ubicacio`. The expression lets
                                        // validation attach messages to this field.
                                        __builder8.OpenComponent<AdsTextBox>(87);
                                        __builder8.AddComponentParameter(88, "name", "ubicacio_textbox");
                                        __builder8.AddComponentParameter(89, "ReadOnly", Controller.GetIsFormReadOnly());
                                        __builder8.AddComponentParameter(90, "Text", Controller.EditModel.Ubicacio);
                                        __builder8.AddComponentParameter(91, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.Ubicacio = value));
                                        __builder8.AddComponentParameter(92, "TextExpression", () => Controller.EditModel.Ubicacio);
                                        __builder8.CloseComponent();
                                    } )));
                                    __builder7.CloseComponent();
                                } ));
                                __builder6.CloseComponent();
                            } ));
                            __builder5.CloseComponent();
                        } ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(93, "\r\n\r\n                    ");
                        // The toolbar sits inside the `EditForm` on purpose. The save button
                        // submits its enclosing form, which would not work if the toolbar were
                        // placed outside it.
                        __builder4.OpenComponent<AdsPopupToolbar>(94);
                        __builder4.AddAttribute(95, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder5) => {
                            // The first button is left-aligned. Its click is passed straight to
                            // `Controller.CanviarEstatGroups`.
                            __builder5.OpenComponent<DxToolbarItem>(96);
                            __builder5.AddComponentParameter(97, "BeginGroup", true);
                            __builder5.AddComponentParameter(98, "Name", "Activar/Desactivar Groups");
                            __builder5.AddComponentParameter(99, "IconCssClass", "tb-icon fa-solid fa-eye");
                            __builder5.AddComponentParameter(100, "Tooltip", Controller.BuscarTrad("Activar/Desactivar grups"));
                            __builder5.AddComponentParameter(101, "AdaptiveText", Controller.BuscarTrad("A/D grups"));
                            __builder5.AddComponentParameter(102, "Alignment", ToolbarItemAlignment.Left);
                            __builder5.AddComponentParameter(103, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(104, "\r\n\r\n                        ");
                            // This button has a fixed DOM id. It is shown only while
                            // `Controller.IsValidationFlyoutButtonVisible` is true, and its click
                            // goes to `Controller.CanviarEstatValidationFlyout`.
                            __builder5.OpenComponent<DxToolbarItem>(105);
                            __builder5.AddComponentParameter(106, "Id", "ValidationFlyoutTarget");
                            __builder5.AddComponentParameter(107, "BeginGroup", true);
                            __builder5.AddComponentParameter(108, "Name", "Errors");
                            __builder5.AddComponentParameter(109, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
                            __builder5.AddComponentParameter(110, "Tooltip", Controller.BuscarTrad("Errors"));
                            __builder5.AddComponentParameter(111, "AdaptiveText", Controller.BuscarTrad("Errors"));
                            __builder5.AddComponentParameter(112, "Alignment", ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(113, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
                            __builder5.AddComponentParameter(114, "RenderStyle", ButtonRenderStyle.Danger);
                            __builder5.AddComponentParameter(115, "RenderStyleMode", ToolbarItemRenderStyleMode.Outline);
                            __builder5.AddComponentParameter(116, "Visible", Controller.IsValidationFlyoutButtonVisible);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(117, "\r\n\r\n                        ");
                            // The save button has no click handler. `SubmitFormOnClick` submits
                            // the `EditForm`, which then calls the valid or invalid submit
                            // handler. It can only be pressed while `Controller.GetCanSave()`
                            // returns true.
                            __builder5.OpenComponent<DxToolbarItem>(118);
                            __builder5.AddComponentParameter(119, "BeginGroup", true);
                            __builder5.AddComponentParameter(120, "Name", "Guardar");
                            __builder5.AddComponentParameter(121, "Text", Controller.BuscarTrad("Guardar"));
                            __builder5.AddComponentParameter(122, "RenderStyle", ButtonRenderStyle.Success);
                            __builder5.AddComponentParameter(123, "AdaptiveText", Controller.BuscarTrad("Guardar"));
                            __builder5.AddComponentParameter(124, "Alignment", ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(125, "Enabled", Controller.GetCanSave());
                            __builder5.AddComponentParameter(126, "SubmitFormOnClick", true);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(127, "\r\n\r\n                        ");
                            // The close button does not close anything itself.
                            // `Controller.TancarFormAsync` decides whether to close or to show the
                            // confirmation popup below.
                            __builder5.OpenComponent<DxToolbarItem>(128);
                            __builder5.AddComponentParameter(129, "BeginGroup", true);
                            __builder5.AddComponentParameter(130, "Name", "Tancar");
                            __builder5.AddComponentParameter(131, "Text", Controller.BuscarTrad("Tancar"));
                            __builder5.AddComponentParameter(132, "RenderStyle", ButtonRenderStyle.Secondary);
                            __builder5.AddComponentParameter(133, "AdaptiveText", Controller.BuscarTrad("Tancar"));
                            __builder5.AddComponentParameter(134, "Alignment", ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(135, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
                            __builder5.CloseComponent();
                        } ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(136, "\r\n\r\n                    ");
                        // Whether the flyout is open comes from
                        // `Controller.IsValidationFlyoutOpen`. When the flyout reports it has
                        // closed, `Controller.TancarValidationFlyout` runs so the controller's
                        // flag can follow.
                        __builder4.OpenComponent<ValidationFlyout>(137);
                        __builder4.AddComponentParameter(138, "IsOpen", Controller.IsValidationFlyoutOpen);
                        __builder4.AddComponentParameter(139, "FlyoutIsClosed", EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
                        __builder4.AddAttribute(140, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder5) => {
                            // `ValidationSummary` reads the `EditContext` cascaded by the
                            // `EditForm`. It must stay inside the form to list that form's
                            // messages.
                            __builder5.OpenComponent<ValidationSummary>(141);
                            __builder5.CloseComponent();
                        } ));
                        __builder4.CloseComponent();
                    } )));
                    __builder3.CloseComponent();
                } ));
                // Closes the loading panel and then the `div`, the reverse of the order they were
                // opened. Builder open and close calls must nest exactly like this.
                __builder2.CloseComponent();
                __builder2.CloseElement();
            } ));
            __builder.CloseComponent();
            // The confirmation popup is a sibling of the form popup, not a child. Its visibility
            // is decided only by `Controller.GetTancarPopupVisible()`.
            __builder.OpenComponent<AdsMessagePopup>(142);
            __builder.AddComponentParameter(143, "Visible", Controller.GetTancarPopupVisible());
            __builder.AddComponentParameter(144, "HeaderText", Controller.BuscarTrad("Tancar"));
            __builder.AddComponentParameter(145, "BodyText", Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?"));
            __builder.AddComponentParameter(146, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(147, "SecondaryText", Controller.BuscarTrad("No"));
            // Yes and No map to `Controller.OnAcceptTancarAsync` and
            // `Controller.OnRejectTancarAsync`. Both take the popup's `bool` argument, and what
            // each does with the form is left to the controller.
            __builder.AddComponentParameter(148, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
            __builder.AddComponentParameter(149, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
            __builder.CloseComponent();
        }
    }
}
