/*
 * Renders a grid of CBarra rows for a controller and sends every user action back to that
 * controller. Nothing is drawn until Controller is set. Then a DxLoadingPanel wraps a vertical
 * stack that holds an AdsGrid and, while Controller.ShowPopupForm is true, a CBarraForm popup. The
 * header and row buttons call the controller's Alta, Modificar, Clonar and Eliminar methods, and
 * each button appears only when its matching Can check passes at render time. A
 * delete-confirmation popup sits beside the loading panel, and the controller drives its
 * visibility and both of its answers.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;
using Microsoft.AspNetCore.Components.Web;
using MyApp.BlazorComponents;

namespace MyApp.Articles.StdFormPlugin.Components;

public class CBarraGrid : CBarraGridBase
{
    /// <summary>
    /// The tree is built by hand with RenderTreeBuilder, and every sequence number is a fixed
    /// literal so Blazor's diffing can match frames between renders, including frames inside if
    /// blocks; new frames need fresh numbers, and existing ones should not be renumbered or reused.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // With no controller the component renders nothing, not even the delete popup; every
        // binding below reads Controller without any further null check.
        if(Controller !=null){
            __builder.OpenComponent<DxLoadingPanel>(0);
            // The grid inside ChildContent is rendered whatever the value of IsLoadingGrid; this
            // flag only sets the panel's Visible parameter.
            __builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
            __builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
            __builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 => {
                __builder2.OpenComponent<DxStackLayout>(5);
                __builder2.AddComponentParameter(6, "CssClass", "w-100");
                __builder2.AddComponentParameter(7, "Orientation", Orientation.Vertical);
                __builder2.AddAttribute(8, "Items", (RenderFragment)(__builder3 => {
                    __builder3.OpenComponent<AdsGrid>(9);
                    __builder3.AddComponentParameter(10, "Data", Controller?.DataSource);
                    __builder3.AddComponentParameter(11, "KeyFieldNames", Controller?.KeyFieldNames);
                    __builder3.AddComponentParameter(12, "CssClass", "mt-1");
                 
                    __builder3.AddAttribute(13, "Columns", (RenderFragment)(__builder4 => {
                        __builder4.OpenComponent<DxGridCommandColumn>(14);
                        __builder4.AddComponentParameter(15, "Width", "120px");
                        // The header template is evaluated each time the grid renders, so the Alta
                        // button appears or disappears as soon as CanAltaRecord changes and the
                        // component re-renders.
                        __builder4.AddAttribute(16, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => (__builder5) => {
                            if (Controller.CanAltaRecord())
                            {
                                __builder5.OpenComponent<DxButton>(17);
                                __builder5.AddComponentParameter(18, "name", "tt-new-model");
                                // Because the callback is created with this as its receiver,
                                // Blazor re-renders this component once the awaited controller
                                // call completes, so state that AltaModelAsync changes shows up
                                // without an explicit StateHasChanged.
                                __builder5.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async ()=> await Controller.AltaModelAsync()));
                                __builder5.AddComponentParameter(20, "title", Controller.BuscarTrad("Nou"));
                                __builder5.AddComponentParameter(21, "RenderStyle", ButtonRenderStyle.Primary);
                                __builder5.AddComponentParameter(22, "IconCssClass", "fa-solid fa-plus ads-icon");
                                __builder5.CloseComponent();
                            }

                        }));
                        // Each row's command cell checks the three permissions separately, so a
                        // row can show any subset of the Modificar, Clonar and Eliminar buttons,
                        // or an empty cell; every click passes that row's context.DataItem to the
                        // controller.
                        __builder4.AddAttribute(23, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => (__builder5) => {
                            if (Controller.CanModificarRecord())
                            {
                                __builder5.OpenComponent<DxButton>(24);
                                __builder5.AddComponentParameter(25, "name", "tt-edit-model");
                                __builder5.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async ()=> await Controller.ModificarModelAsync(context.DataItem)));
                                __builder5.AddComponentParameter(27, "title", Controller.BuscarTrad("Editar"));
                                __builder5.AddComponentParameter(28, "RenderStyle", ButtonRenderStyle.Primary);
                                __builder5.AddComponentParameter(29, "IconCssClass", "fa-solid fa-pen ads-icon");
                                __builder5.CloseComponent();
                            }
                            if (Controller.CanClonarRecord())
                            {
                                __builder5.OpenComponent<DxButton>(30);
                                __builder5.AddComponentParameter(31, "name", "tt-clone-model");
                                __builder5.AddComponentParameter(32, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async ()=> await Controller.ClonarModelAsync(context.DataItem)));
                                __builder5.AddComponentParameter(33, "title", Controller.BuscarTrad("Clonar"));
                                __builder5.AddComponentParameter(34, "RenderStyle", ButtonRenderStyle.Primary);
                                __builder5.AddComponentParameter(35, "IconCssClass", "fa-solid fa-clone ads-icon");
                                __builder5.CloseComponent();
                            }
                            if (Controller.CanEliminarRecord())
                            {
                                __builder5.OpenComponent<DxButton>(36);
                                __builder5.AddComponentParameter(37, "name", "tt-delete-model");
                                // The row is only handed to EliminarModelAsync here; the
                                // confirmation popup that is rendered after the loading panel
                                // takes its visibility from
                                // Controller.MostrarEliminarModelPopupVisible.
                                __builder5.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async ()=> await Controller.EliminarModelAsync(context.DataItem)));
                                __builder5.AddComponentParameter(39, "title", Controller.BuscarTrad("Eliminar"));
                                __builder5.AddComponentParameter(40, "RenderStyle", ButtonRenderStyle.Primary);
                                __builder5.AddComponentParameter(41, "IconCssClass", "fa-solid fa-trash ads-icon");
                                __builder5.CloseComponent();
                            }
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(42, "\r\n \r\n                        ");
                        __builder4.OpenComponent<DxGridDataColumn>(43);
                        __builder4.AddComponentParameter(44, "Caption", Controller.BuscarTrad("Codi"));
                        __builder4.AddComponentParameter(45, "FieldName", "CodiCBarra");
                        __builder4.AddComponentParameter(46, "Width", "20%");
                        // SortIndex 0 makes this column the first sort key, so rows start in
                        // ascending CodiCBarra order; none of the other data columns has sort
                        // settings.
                        __builder4.AddComponentParameter(47, "SortIndex", 0);
                        __builder4.AddComponentParameter(48, "SortOrder", GridColumnSortOrder.Ascending);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(49, "\r\n                        ");
                        __builder4.OpenComponent<DxGridDataColumn>(50);
                        __builder4.AddComponentParameter(51, "Caption", Controller.BuscarTrad("Tipus"));
                        __builder4.AddComponentParameter(52, "FieldName", "CodiTipusCBarra");
                        __builder4.AddComponentParameter(53, "Width", "10%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(54, "\r\n                        ");
                        __builder4.OpenComponent<DxGridDataColumn>(55);
                        __builder4.AddComponentParameter(56, "Caption", Controller.BuscarTrad("Desc. tipus"));
                        __builder4.AddComponentParameter(57, "FieldName", "DescTipusCBarra");
                        __builder4.AddComponentParameter(58, "Width", "20%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(59, "\r\n                        ");
                        // This column has no caption and no field and takes Width 100%; its
                        // filter-row editor is turned off because there is no field behind it to
                        // filter.
                        __builder4.OpenComponent<DxGridDataColumn>(60);
                        __builder4.AddComponentParameter(61, "Caption", "");
                        __builder4.AddComponentParameter(62, "FieldName", "");
                        __builder4.AddComponentParameter(63, "Width", "100%");
                        __builder4.AddComponentParameter(64, "FilterRowEditorVisible", false);
                        __builder4.CloseComponent();
                    }));
                    // The reference is captured after the grid renders, so Controller.GridRef is
                    // not set during the first BuildRenderTree pass. The cast throws
                    // InvalidCastException if the AdsGrid instance is not an IGrid.
                    __builder3.AddComponentReferenceCapture(65, __value => {Controller.GridRef = (IGrid) __value;});
                    __builder3.CloseComponent();
                    // The form is in the tree only while ShowPopupForm is true. Setting the flag
                    // to false removes the CBarraForm instance, so each time the form reopens it
                    // is a new instance built from the current RootModel, CBarraPkeys and
                    // PopupFormAction.
                    if (Controller.ShowPopupForm)
                       {
                           __builder3.OpenComponent<CBarraForm>(66);
                           __builder3.AddComponentParameter(67, "RootModel", Controller.RootModel);
                           __builder3.AddComponentParameter(68, "CBarraPkeys", Controller.CBarraPkeys);
                           __builder3.AddComponentParameter(69, "PopupFormAction", Controller.PopupFormAction);
                           // The closing notice goes back through PopupFormIsClosedAsync, and the
                           // component re-renders after that call because this is the receiver;
                           // that re-render is where a cleared ShowPopupForm takes the form out of
                           // the tree.
                           __builder3.AddComponentParameter(70, "OnFormIsClosing", EventCallback.Factory.Create(this, async()=>{await Controller.PopupFormIsClosedAsync();}));
                           __builder3.CloseComponent();
                       }
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            
            // The popup is a sibling of the loading panel, not part of its child content, so it is
            // rendered outside the panel's ChildContent.
            __builder.OpenComponent<AdsDeleteMessagePopup>(71);
            __builder.AddComponentParameter(72, "Visible", Controller.MostrarEliminarModelPopupVisible);
            __builder.AddComponentParameter(73, "HeaderText", Controller.BuscarTrad("Eliminar"));
            __builder.AddComponentParameter(74, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
            __builder.AddComponentParameter(75, "PrimaryText", Controller.BuscarTrad("Si") );
            __builder.AddComponentParameter(76, "SecondaryText", Controller.BuscarTrad("No"));
            // Both callbacks are typed for a bool argument but ignore the value they receive; the
            // primary button awaits OnAcceptEliminarModelAsync, and the secondary button awaits
            // OnRejectEliminarModelAsync.
            __builder.AddComponentParameter(77, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, async () => { await Controller.OnAcceptEliminarModelAsync(); }));
            __builder.AddComponentParameter(78, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, async () => { await Controller.OnRejectEliminarModelAsync(); }));
            __builder.CloseComponent();
        }
    }
}
