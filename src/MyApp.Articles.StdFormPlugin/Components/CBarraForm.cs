/*
 * Renders a modal popup for editing one record with a code text box and a type combo box. Every
 * value, flag and handler comes from the inherited Controller, so the component holds no state of
 * its own. Edits flow back into Controller.EditModel through the change callbacks. Saving goes
 * through the EditForm submit, which validates with FluentValidation and then calls the valid or
 * invalid submit handler. Two confirmation popups, one for closing with unsaved changes and one
 * for deleting, sit beside the main popup and have their own visibility flags.
 */
using DevExpress.Blazor;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.Navigation;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using Blazored.FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.BlazorComponents.DialogsWindows;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Components;

/// <summary>
/// Holds only the markup; the controller it binds to comes from CBarraFormBase, and each rule about
/// what is visible, read-only or enabled is asked of that controller on every render.
/// </summary>
public class CBarraForm : CBarraFormBase
{
    /// <summary>
    /// The integer passed with each frame is a sequence number that Blazor's diff uses to match
    /// frames between renders. The numbers must stay fixed literals that rise in source order, so
    /// an edited element keeps its number instead of renumbering the rest.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The style element lives in the page DOM while this component is rendered, so the 800px
        // cap applies to every matching DevExpress modal popup on the page, not only this one.
        __builder.AddMarkupContent(0, "<style>\r\n    .dxbl-modal > .dxbl-modal-root > .dxbl-popup {\r\n        max-width: 800px !important;\r\n    }\r\n</style>");
        // Nested fragments below dereference EditModel without further checks. While either
        // reference is null nothing renders at all, including the two confirmation popups.
        if (Controller is not null && Controller.EditModel is not null)
        {
            __builder.OpenComponent<AdsFormPopup>(1);
            // Visibility is one-way from the controller with no change callback. Closing the popup
            // therefore reaches the controller only through OnClosing, which must update what
            // GetPopupVisible returns.
            __builder.AddComponentParameter(2, "Visible", Controller.GetPopupVisible());
            __builder.AddComponentParameter(3, "HeaderText", Controller.BuscarTrad("Codi de barres"));
            __builder.AddComponentParameter(4, "OnClosing", EventCallback.Factory.Create<PopupClosingEventArgs>(this, Controller.PopupClosingAsync));
            // The popup's save request is sent to the bool-taking HandleValidSubmitAsync, while
            // the form's own valid submit below uses the EditContext-taking one.
            __builder.AddComponentParameter(5, "OnSaving", EventCallback.Factory.Create<bool>(this, Controller.HandleValidSubmitAsync));
            // Child fragments run when the child component renders, not when this method runs, so
            // Controller values inside them are read at that later moment.
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "m-1");
                __builder2.OpenComponent<DxLoadingPanel>(9);
                // IsContentVisible is false, so the form is hidden rather than overlaid while
                // IsLoadingForm is true.
                __builder2.AddComponentParameter(10, "Visible", Controller.IsLoadingForm);
                __builder2.AddComponentParameter(11, "Text", Controller.BuscarTrad("Carregant"));
                __builder2.AddComponentParameter(12, "CssClass", "w-100 h-75");
                __builder2.AddComponentParameter(13, "IsContentVisible", false);
                __builder2.AddAttribute(14, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<EditForm>(15);
                    __builder3.AddComponentParameter(16, "name", "codibarra_form");
                    // EditForm builds its EditContext from this instance. If the controller
                    // replaces EditModel with a new object, EditForm creates a fresh EditContext
                    // and earlier validation state is dropped.
                    __builder3.AddComponentParameter(17, "Model", Controller.EditModel);
                    // Valid and invalid submits are routed separately; which one runs depends on
                    // the validator result for the whole model.
                    __builder3.AddComponentParameter(18, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
                    __builder3.AddComponentParameter(19, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
                    // The EditContext parameter goes unused here. Components inside, such as
                    // ValidationSummary, receive the same context by cascade, which is why they
                    // must stay inside this fragment.
                    __builder3.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)((EditContext EditFormContext) => (__builder4) => {
                        __builder4.OpenComponent<DxFormLayout>(21);
                        __builder4.AddComponentParameter(22, "CaptionPosition", CaptionPosition.Horizontal);
                        __builder4.AddComponentParameter(23, "CssClass", "w-100");
                        __builder4.AddAttribute(24, "ChildContent", (RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<FluentValidationValidator>(25);
                            // With assembly scanning disabled, Blazored.FluentValidation looks up
                            // the model's validator from the service provider, so the validator
                            // for EditModel's type has to be registered there.
                            __builder5.AddComponentParameter(26, "DisableAssemblyScanning", true);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(27, "\r\n\r\n                        ");
                            __builder5.OpenComponent<DxFormLayoutTabPages>(28);
                            // Two-way binding: the index is read from the controller and written
                            // back on change. Without the write-back, the next render would pass
                            // the old index and snap the tab back.
                            __builder5.AddComponentParameter(29, "ActiveTabIndex", Controller.ActiveTabIndex);
                            __builder5.AddComponentParameter(30, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, (int value) => Controller.ActiveTabIndex = value));
                            __builder5.AddAttribute(31, "ChildContent", (RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<DxFormLayoutTabPage>(32);
                                __builder6.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Codi barres"));
                                __builder6.AddAttribute(34, "ChildContent", (RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<AdsFormLayoutItem>(35);
                                    __builder7.AddComponentParameter(36, "Caption", Controller.BuscarTrad("Codi"));
                                    __builder7.AddComponentParameter(37, "ColSpanMd", 3);
                                    __builder7.AddAttribute(38, "ChildContent", (RenderFragment<object>)((context) => (__builder8) => {
                                        __builder8.OpenComponent<AdsTextBox>(39);
                                        __builder8.AddComponentParameter(40, "name", "codibarra_textedit");
                                        // Whether the code can be edited is decided per render by
                                        // GetIsCodiReadOnly, so it can change with the
                                        // controller's state without rebuilding the form.
                                        __builder8.AddComponentParameter(41, "ReadOnly", Controller.GetIsCodiReadOnly());
                                        __builder8.AddComponentParameter(42, "Text", Controller.EditModel.CodiCBarra);
                                        // Each keystroke-level change writes straight into
                                        // EditModel.CodiCBarra. No copy is kept, so closing
                                        // without saving relies on the controller to discard or
                                        // reload the model.
                                        __builder8.AddComponentParameter(43, "TextChanged", EventCallback.Factory.Create<string>(this, (string newText) => Controller.EditModel.CodiCBarra = newText));
                                        // The expression identifies the CodiCBarra field for the
                                        // EditContext, so validation messages for that property
                                        // attach to this text box.
                                        __builder8.AddComponentParameter(44, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.CodiCBarra));
                                        __builder8.CloseComponent();
                                    } ));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(45, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<AdsFormLayoutItem>(46);
                                    __builder7.AddComponentParameter(47, "Caption", Controller.BuscarTrad("Tipus"));
                                    __builder7.AddComponentParameter(48, "ColSpanMd", 6);
                                    // The caption class only styles the label; whether a type is
                                    // actually required is decided by the validator.
                                    __builder7.AddComponentParameter(49, "CaptionCssClass", "required-caption");
                                    __builder7.AddAttribute(50, "ChildContent", (RenderFragment<object>)((context) => (__builder8) => {
                                        __builder8.OpenComponent<AdsComboBox<TipusCBarraMinimalRes, TipusCBarraMinimalRes>>(51);
                                        __builder8.AddComponentParameter(52, "name", "tipuscbarra_combobox");
                                        // Items come from the controller's data source. The
                                        // drop-down open and close events are forwarded with the
                                        // new visibility, so the controller can, for example, act
                                        // when the list opens.
                                        __builder8.AddComponentParameter(53, "DataSource", Controller.TipusCBarresDataSource);
                                        __builder8.AddComponentParameter(54, "DropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Controller.OnDropDownTipusCBarraVisibleChangedAsync(value)));
                                        // SelectedItemChanged and ValueChanged both fire for a
                                        // selection. The first notifies the controller, the second
                                        // stores the item in EditModel.TipusCBarra.
                                        __builder8.AddComponentParameter(55, "SelectedItemChanged", EventCallback.Factory.Create<TipusCBarraMinimalRes>(this, (TipusCBarraMinimalRes value) => Controller.OnSelectedTipusCBarraEventHandlerAsync(value)));
                                        __builder8.AddComponentParameter(56, "DisplayFormat", "{0} {1}");
                                        __builder8.AddComponentParameter(57, "Value", Controller.EditModel.TipusCBarra);
                                        __builder8.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<TipusCBarraMinimalRes>(this, (TipusCBarraMinimalRes value) => Controller.EditModel.TipusCBarra = value));
                                        // As with the text box, this expression ties validation
                                        // messages for TipusCBarra to the combo box.
                                        __builder8.AddComponentParameter(59, "ValueExpression", (Expression<Func<TipusCBarraMinimalRes>>)(() => Controller.EditModel.TipusCBarra));
                                        __builder8.AddComponentParameter(60, "Columns", (RenderFragment)((__builder9) => {
                                            __builder9.OpenComponent<DxListEditorColumn>(61);
                                            // FieldName strings are matched to
                                            // TipusCBarraMinimalRes members by name, so renaming
                                            // CodiTipusCBarra or Descripcio there is not caught by
                                            // the compiler.
                                            __builder9.AddComponentParameter(62, "FieldName", "CodiTipusCBarra");
                                            __builder9.AddComponentParameter(63, "Caption", Controller.BuscarTrad("Codi"));
                                            __builder9.AddComponentParameter(64, "Width", "15px");
                                            __builder9.CloseComponent();
                                            __builder9.AddMarkupContent(65, "\r\n                                            ");
                                            __builder9.OpenComponent<DxListEditorColumn>(66);
                                            __builder9.AddComponentParameter(67, "FieldName", "Descripcio");
                                            __builder9.AddComponentParameter(68, "Caption", Controller.BuscarTrad("Descripció"));
                                            __builder9.AddComponentParameter(69, "Width", "50px");
                                            __builder9.CloseComponent();
                                        }));
                                        __builder8.CloseComponent();
                                    } ));
                                    __builder7.CloseComponent();
                                } ));
                                __builder6.CloseComponent();
                            } ));
                            __builder5.CloseComponent();
                        } ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(70, "\r\n\r\n                    ");
                        // The toolbar is rendered inside the EditForm's content, which is what
                        // lets the save button below submit this form.
                        __builder4.OpenComponent<AdsPopupToolbar>(71);
                        __builder4.AddAttribute(72, "ChildContent", (RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<DxToolbarItem>(73);
                            __builder5.AddComponentParameter(74, "BeginGroup", true);
                            __builder5.AddComponentParameter(75, "Name", "Activar/Desactivar Groups");
                            __builder5.AddComponentParameter(76, "IconCssClass", "tb-icon fa-solid fa-eye");
                            __builder5.AddComponentParameter(77, "Tooltip", Controller.BuscarTrad("Activar/Desactivar grups"));
                            __builder5.AddComponentParameter(78, "AdaptiveText", Controller.BuscarTrad("A/D grups"));
                            __builder5.AddComponentParameter(79, "Alignment", ToolbarItemAlignment.Left);
                            // The click arguments are passed unchanged to CanviarEstatGroups; the
                            // button has no other state of its own.
                            __builder5.AddComponentParameter(80, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(81, "\r\n\r\n                        ");
                            __builder5.OpenComponent<DxToolbarItem>(82);
                            __builder5.AddComponentParameter(83, "Id", "ValidationFlyoutTarget");
                            __builder5.AddComponentParameter(84, "BeginGroup", true);
                            __builder5.AddComponentParameter(85, "Name", "Errors");
                            __builder5.AddComponentParameter(86, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
                            __builder5.AddComponentParameter(87, "Tooltip", Controller.BuscarTrad("Errors"));
                            __builder5.AddComponentParameter(88, "AdaptiveText", Controller.BuscarTrad("Errors"));
                            __builder5.AddComponentParameter(89, "Alignment", ToolbarItemAlignment.Right);
                            // Clicking the errors button hands control to
                            // CanviarEstatValidationFlyout. The flyout's open state is read back
                            // through IsValidationFlyoutOpen, not kept by the button.
                            __builder5.AddComponentParameter(90, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
                            __builder5.AddComponentParameter(91, "RenderStyle", ButtonRenderStyle.Danger);
                            __builder5.AddComponentParameter(92, "RenderStyleMode", ToolbarItemRenderStyleMode.Outline);
                            // The errors button is hidden unless the controller reports something
                            // to show, so it normally appears only after a failed validation sets
                            // that flag.
                            __builder5.AddComponentParameter(93, "Visible", Controller.IsValidationFlyoutButtonVisible);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(94, "\r\n\r\n                        ");
                            __builder5.OpenComponent<DxToolbarItem>(95);
                            __builder5.AddComponentParameter(96, "BeginGroup", true);
                            __builder5.AddComponentParameter(97, "Name", "Guardar");
                            __builder5.AddComponentParameter(98, "Text", Controller.BuscarTrad("Guardar"));
                            __builder5.AddComponentParameter(99, "RenderStyle", ButtonRenderStyle.Success);
                            __builder5.AddComponentParameter(100, "AdaptiveText", Controller.BuscarTrad("Guardar"));
                            __builder5.AddComponentParameter(101, "Alignment", ToolbarItemAlignment.Right);
                            // The save button has no Click handler. SubmitFormOnClick submits the
                            // enclosing EditForm, so saving always passes through validation and
                            // then OnValidSubmit or OnInvalidSubmit, and only while GetCanSave
                            // returns true.
                            __builder5.AddComponentParameter(102, "Enabled", Controller.GetCanSave());
                            __builder5.AddComponentParameter(103, "SubmitFormOnClick", true);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(104, "\r\n                                       \r\n                        ");
                            __builder5.OpenComponent<DxToolbarItem>(105);
                            __builder5.AddComponentParameter(106, "BeginGroup", true);
                            __builder5.AddComponentParameter(107, "Name", "Eliminar");
                            __builder5.AddComponentParameter(108, "Text", Controller.BuscarTrad("Eliminar"));
                            __builder5.AddComponentParameter(109, "RenderStyle", ButtonRenderStyle.Danger);
                            __builder5.AddComponentParameter(110, "AdaptiveText", Controller.BuscarTrad("Eliminar"));
                            __builder5.AddComponentParameter(111, "Alignment", ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(112, "Enabled", Controller.IsEliminarModelButtonEnabled);
                            // The click goes to EliminarModelAsync. The confirmation popup further
                            // down has its own flag, MostrarEliminarModelPopupVisible, and its own
                            // accept and reject handlers.
                            __builder5.AddComponentParameter(113, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.EliminarModelAsync));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(114, "\r\n\r\n                        ");
                            __builder5.OpenComponent<DxToolbarItem>(115);
                            __builder5.AddComponentParameter(116, "BeginGroup", true);
                            __builder5.AddComponentParameter(117, "Name", "Tancar");
                            __builder5.AddComponentParameter(118, "Text", Controller.BuscarTrad("Tancar"));
                            __builder5.AddComponentParameter(119, "RenderStyle", ButtonRenderStyle.Secondary);
                            __builder5.AddComponentParameter(120, "AdaptiveText", Controller.BuscarTrad("Tancar"));
                            __builder5.AddComponentParameter(121, "Alignment", ToolbarItemAlignment.Right);
                            // Closing from the toolbar goes through TancarFormAsync; the
                            // unsaved-changes popup below is shown only when GetTancarPopupVisible
                            // says so.
                            __builder5.AddComponentParameter(122, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
                            __builder5.CloseComponent();
                        } 
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(123, "\r\n\r\n                    ");
                        __builder4.OpenComponent<ValidationFlyout>(124);
                        __builder4.AddComponentParameter(125, "IsOpen", Controller.IsValidationFlyoutOpen);
                        // This uses the non-generic EventCallback, so TancarValidationFlyout
                        // receives no arguments when the flyout reports it has closed.
                        __builder4.AddComponentParameter(126, "FlyoutIsClosed", EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
                        __builder4.AddAttribute(127, "ChildContent", (RenderFragment)((__builder5) => {
                            // ValidationSummary lists the messages held by the cascaded
                            // EditContext, so it shows both field errors and model-level errors
                            // from the FluentValidation run.
                            __builder5.OpenComponent<ValidationSummary>(128);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
            // The close-confirmation popup sits outside the main popup. It can show while the form
            // popup is still open, and its answer goes to OnAcceptTancarAsync or
            // OnRejectTancarAsync.
            __builder.OpenComponent<AdsMessagePopup>(129);
            __builder.AddComponentParameter(130, "Visible", Controller.GetTancarPopupVisible());
            __builder.AddComponentParameter(131, "HeaderText", Controller.BuscarTrad("Tancar"));
            __builder.AddComponentParameter(132, "BodyText", Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?"));
            __builder.AddComponentParameter(133, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(134, "SecondaryText", Controller.BuscarTrad("No"));
            __builder.AddComponentParameter(135, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
            __builder.AddComponentParameter(136, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
            __builder.CloseComponent();
            // The delete confirmation is also a sibling of the form popup. Accepting calls
            // OnAcceptEliminarModelAsync and declining calls OnRejectEliminarModelAsync, each
            // receiving the popup's bool argument.
            __builder.OpenComponent<AdsDeleteMessagePopup>(137);
            __builder.AddComponentParameter(138, "Visible", Controller.MostrarEliminarModelPopupVisible);
            __builder.AddComponentParameter(139, "HeaderText", Controller.BuscarTrad("Eliminar"));
            __builder.AddComponentParameter(140, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
            __builder.AddComponentParameter(141, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(142, "SecondaryText", Controller.BuscarTrad("No"));
            __builder.AddComponentParameter(143, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
            __builder.AddComponentParameter(144, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
            __builder.CloseComponent();
        }
    }
}
