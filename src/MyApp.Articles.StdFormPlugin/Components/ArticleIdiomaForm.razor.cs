/*
 * Builds an article-language edit popup in code instead of Razor markup, with every value and
 * handler coming from the inherited Controller. BuildRenderTree emits a width style, the main
 * popup and a separate close-confirmation popup. The main popup nests a loading panel, an EditForm
 * bound to Controller.EditModel, a one-tab form layout with two text boxes, a toolbar and a
 * validation flyout. Each nested level is a private Render method passed down as ChildContent, so
 * markup is produced only when the parent component renders that fragment. Edits write straight
 * into Controller.EditModel, which is the same object the EditForm validates.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Blazored.FluentValidation;
using DevExpress.Blazor;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Navigation;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyApp.Articles.StdFormPlugin.Components;
/// <summary>
/// The Controller used throughout comes from ArticleIdiomaFormBase, and all visibility, read-only
/// and enabled state is read from it on each render.
/// </summary>
public class ArticleIdiomaForm : ArticleIdiomaFormBase
{
    /// <summary>
    /// CSS that raises the maximum width of DevExpress modal popups to 800px; it is emitted as raw
    /// markup, not encoded text.
    /// </summary>
    private const string PopupStyle =
        "<style>\r\n    .dxbl-modal > .dxbl-modal-root > .dxbl-popup {\r\n        max-width: 800px !important;\r\n    }\r\n</style>";

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match each frame across renders;
    /// reusing or reordering them would break diffing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The style goes out before the null check, so it is present even when nothing else
        // renders.
        builder.AddMarkupContent(0, PopupStyle);

        // Every fragment below reads Controller.EditModel members directly, so rendering stops
        // here until both the controller and its model exist.
        if (Controller == null || Controller.EditModel == null)
            return;

        builder.OpenComponent<AdsFormPopup>(1);
        builder.AddComponentParameter(2, "Visible", Controller.GetPopupVisible());
        builder.AddComponentParameter(3, "HeaderText", Controller.BuscarTrad("Idiomes"));
        // The popup's save event and the form's valid submit both go to
        // Controller.HandleValidSubmitAsync, one with a bool and one with an EditContext.
        builder.AddComponentParameter(4, "OnClosing",
            EventCallback.Factory.Create<PopupClosingEventArgs>(this, Controller.PopupClosingAsync));
        builder.AddComponentParameter(5, "OnSaving",
            EventCallback.Factory.Create<bool>(this, Controller.HandleValidSubmitAsync));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderPopupContent);
        builder.CloseComponent();

        // Confirmation popup shown when Controller.GetTancarPopupVisible is true; its buttons hand
        // the choice back to OnAcceptTancarAsync or OnRejectTancarAsync.
        builder.OpenComponent<AdsMessagePopup>(105);
        builder.AddComponentParameter(106, "Visible", Controller.GetTancarPopupVisible());
        builder.AddComponentParameter(107, "HeaderText", Controller.BuscarTrad("Tancar"));
        builder.AddComponentParameter(108, "BodyText", Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?"));
        builder.AddComponentParameter(109, "PrimaryText", Controller.BuscarTrad("Si"));
        builder.AddComponentParameter(110, "SecondaryText", Controller.BuscarTrad("No"));
        builder.AddComponentParameter(111, "OnClickPrimary",
            EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
        builder.AddComponentParameter(112, "OnClickSecondary",
            EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
        builder.CloseComponent();
    }

    private void RenderPopupContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "m-1");

        // While Controller.IsLoadingForm is true the panel covers its content, and
        // IsContentVisible false keeps the form itself hidden during that time.
        builder.OpenComponent<DxLoadingPanel>(9);
        builder.AddComponentParameter(10, "Visible", Controller.IsLoadingForm);
        builder.AddComponentParameter(11, "Text", Controller.BuscarTrad("Carregant"));
        builder.AddComponentParameter(12, "CssClass", "w-100 h-75");
        builder.AddComponentParameter(13, "IsContentVisible", false);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderEditForm);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderEditForm(RenderTreeBuilder builder)
    {
        // EditForm builds an EditContext from Controller.EditModel and cascades it to the
        // validator, inputs and ValidationSummary nested below.
        builder.OpenComponent<EditForm>(15);
        builder.AddComponentParameter(16, "name", "ArticleIdioma_form");
        builder.AddComponentParameter(17, "Model", Controller.EditModel);
        // Valid and invalid submits go to separate controller handlers; the Guardar toolbar button
        // is what triggers the submit.
        builder.AddComponentParameter(18, "OnValidSubmit",
            EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
        builder.AddComponentParameter(19, "OnInvalidSubmit",
            EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
        // The lambda ignores its EditContext argument and returns RenderFormBody; children still
        // receive the context through the cascade.
        builder.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)(editContext => RenderFormBody));
        builder.CloseComponent();
    }

    private void RenderFormBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(21);
        builder.AddComponentParameter(22, "CaptionPosition", CaptionPosition.Horizontal);
        builder.AddComponentParameter(23, "CssClass", "w-100");
        builder.AddAttribute(24, "ChildContent", (RenderFragment)RenderFormLayout);
        builder.CloseComponent();

        builder.OpenComponent<AdsPopupToolbar>(57);
        builder.AddAttribute(58, "ChildContent", (RenderFragment)RenderToolbar);
        builder.CloseComponent();

        builder.OpenComponent<ValidationFlyout>(100);
        builder.AddComponentParameter(101, "IsOpen", Controller.IsValidationFlyoutOpen);
        builder.AddComponentParameter(102, "FlyoutIsClosed",
            EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
        builder.AddAttribute(103, "ChildContent", (RenderFragment)RenderValidationSummary);
        builder.CloseComponent();
    }

    private void RenderFormLayout(RenderTreeBuilder builder)
    {
        // Hooks FluentValidation into the cascaded EditContext; with DisableAssemblyScanning the
        // validator is not found by scanning assemblies but must come from the service container.
        builder.OpenComponent<FluentValidationValidator>(25);
        builder.AddComponentParameter(26, "DisableAssemblyScanning", true);
        builder.CloseComponent();

        builder.OpenComponent<DxFormLayoutTabPages>(28);
        // The index is passed in and written back through ActiveTabIndexChanged, which keeps the
        // selected tab across re-renders instead of resetting it to the controller value.
        builder.AddComponentParameter(29, "ActiveTabIndex", Controller.ActiveTabIndex);
        builder.AddComponentParameter(30, "ActiveTabIndexChanged",
            EventCallback.Factory.Create<int>(this, value => Controller.ActiveTabIndex = value));
        builder.AddAttribute(31, "ChildContent", (RenderFragment)RenderTabPages);
        builder.CloseComponent();
    }

    private void RenderTabPages(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayoutTabPage>(32);
        builder.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Idioma"));
        builder.AddAttribute(34, "ChildContent", (RenderFragment)RenderIdiomaTab);
        builder.CloseComponent();
    }

    private void RenderIdiomaTab(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsFormLayoutItem>(35);
        builder.AddComponentParameter(36, "Caption", Controller.BuscarTrad("Idioma"));
        // ColSpanMd 2 here plus 10 on the next item fills the layout's 12 columns, so both fields
        // share one row at medium width and above.
        builder.AddComponentParameter(37, "ColSpanMd", 2);
        builder.AddAttribute(38, "ChildContent", (RenderFragment<object>)(context => RenderCodiIdioma));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(46);
        builder.AddComponentParameter(47, "Caption", Controller.BuscarTrad("Nom article"));
        builder.AddComponentParameter(48, "ColSpanMd", 10);
        builder.AddAttribute(49, "ChildContent", (RenderFragment<object>)(context => RenderNomArticle));
        builder.CloseComponent();
    }

    private void RenderCodiIdioma(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsTextBox>(39);
        builder.AddComponentParameter(40, "name", "codiidioma_spinedit");
        // The code field uses GetIsCodiReadOnly, not GetIsFormReadOnly, so it can be locked on its
        // own while the name stays editable.
        builder.AddComponentParameter(41, "ReadOnly", Controller.GetIsCodiReadOnly());
        builder.AddComponentParameter(42, "Text", Controller.EditModel.CodiIdioma);
        // TextChanged writes the typed value back into EditModel, the same instance the EditForm
        // validates.
        builder.AddComponentParameter(43, "TextChanged",
            EventCallback.Factory.Create<string>(this, value => Controller.EditModel.CodiIdioma = value));
        // TextExpression names the bound field, so validation messages and field state attach to
        // EditModel.CodiIdioma.
        builder.AddComponentParameter(44, "TextExpression",
            (Expression<Func<string>>)(() => Controller.EditModel.CodiIdioma));
        builder.CloseComponent();
    }

    private void RenderNomArticle(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsTextBox>(50);
        builder.AddComponentParameter(51, "name", "nomarticle_textbox");
        // The name field follows the general form read-only state from the controller.
        builder.AddComponentParameter(52, "ReadOnly", Controller.GetIsFormReadOnly());
        builder.AddComponentParameter(53, "Text", Controller.EditModel.NomArticle);
        builder.AddComponentParameter(54, "TextChanged",
            EventCallback.Factory.Create<string>(this, value => Controller.EditModel.NomArticle = value));
        // Gives validation the NomArticle field identity, in the same way as the code field.
        builder.AddComponentParameter(55, "TextExpression",
            (Expression<Func<string>>)(() => Controller.EditModel.NomArticle));
        builder.CloseComponent();
    }

    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxToolbarItem>(59);
        builder.AddComponentParameter(60, "BeginGroup", true);
        builder.AddComponentParameter(61, "Name", "Activar/Desactivar Groups");
        builder.AddComponentParameter(62, "IconCssClass", "tb-icon fa-solid fa-eye");
        builder.AddComponentParameter(63, "Tooltip", Controller.BuscarTrad("Activar/Desactivar grups"));
        builder.AddComponentParameter(64, "AdaptiveText", Controller.BuscarTrad("A/D grups"));
        builder.AddComponentParameter(65, "Alignment", ToolbarItemAlignment.Left);
        // Clicks go to Controller.CanviarEstatGroups; the button has no Text, only an icon and the
        // BuscarTrad tooltip.
        builder.AddComponentParameter(66, "Click",
            EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
        builder.CloseComponent();

        builder.OpenComponent<DxToolbarItem>(68);
        // Gives the errors button a fixed element id that other code on the page can target.
        builder.AddComponentParameter(69, "Id", "ValidationFlyoutTarget");
        builder.AddComponentParameter(70, "BeginGroup", true);
        builder.AddComponentParameter(71, "Name", "Errors");
        builder.AddComponentParameter(72, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
        builder.AddComponentParameter(73, "Tooltip", Controller.BuscarTrad("Errors"));
        builder.AddComponentParameter(74, "AdaptiveText", Controller.BuscarTrad("Errors"));
        builder.AddComponentParameter(75, "Alignment", ToolbarItemAlignment.Right);
        builder.AddComponentParameter(76, "Click",
            EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
        builder.AddComponentParameter(77, "RenderStyle", ButtonRenderStyle.Danger);
        builder.AddComponentParameter(78, "RenderStyleMode", ToolbarItemRenderStyleMode.Plain);
        // The errors button appears only when Controller.IsValidationFlyoutButtonVisible is true;
        // clicking it toggles the flyout through CanviarEstatValidationFlyout.
        builder.AddComponentParameter(79, "Visible", Controller.IsValidationFlyoutButtonVisible);
        builder.CloseComponent();

        builder.OpenComponent<DxToolbarItem>(81);
        builder.AddComponentParameter(82, "BeginGroup", true);
        builder.AddComponentParameter(83, "Name", "Guardar");
        builder.AddComponentParameter(84, "Text", Controller.BuscarTrad("Guardar"));
        builder.AddComponentParameter(85, "RenderStyle", ButtonRenderStyle.Success);
        builder.AddComponentParameter(86, "AdaptiveText", Controller.BuscarTrad("Guardar"));
        builder.AddComponentParameter(87, "Alignment", ToolbarItemAlignment.Right);
        // SubmitFormOnClick makes this button submit the enclosing EditForm, which runs validation
        // and calls either the valid or the invalid handler. When GetCanSave returns false, no
        // submit can start.
        builder.AddComponentParameter(88, "Enabled", Controller.GetCanSave());
        builder.AddComponentParameter(89, "SubmitFormOnClick", true);
        builder.CloseComponent();

        builder.OpenComponent<DxToolbarItem>(91);
        builder.AddComponentParameter(92, "BeginGroup", true);
        builder.AddComponentParameter(93, "Name", "Tancar");
        builder.AddComponentParameter(94, "Text", Controller.BuscarTrad("Tancar"));
        builder.AddComponentParameter(95, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(96, "AdaptiveText", Controller.BuscarTrad("Tancar"));
        builder.AddComponentParameter(97, "Alignment", ToolbarItemAlignment.Right);
        // Close does not submit; it goes to Controller.TancarFormAsync, which decides whether the
        // confirmation popup is needed.
        builder.AddComponentParameter(98, "Click",
            EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
        builder.CloseComponent();
    }

    private void RenderValidationSummary(RenderTreeBuilder builder)
    {
        // Lists every message in the cascaded EditContext; it works only because the flyout sits
        // inside the EditForm's content.
        builder.OpenComponent<ValidationSummary>(104);
        builder.CloseComponent();
    }
}
