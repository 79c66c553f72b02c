/*
 * Renders a loading panel that wraps a horizontal stack holding a grid of article language rows
 * and, on demand, a popup edit form, written as direct render-tree calls rather than markup. All
 * data and state come from the inherited Controller: the loading flag, data source, key fields,
 * grid reference, popup flag and action, plus text translation through BuscarTrad. Each nesting
 * level is its own RenderFragment method: panel content, then stack items, then grid columns, then
 * the command cell for each row. Sequence numbers are literals fixed per call site, so Blazor's
 * diffing can match frames between renders.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DevExpress.Blazor;
using MyApp.Domain.Entities;
using MyApp.Facade.UI.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.CBComponents;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.Articles.StdFormPlugin.Components
{
    public class ArticleIdiomaGrid : ArticleIdiomaGridBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing renders while Controller is null. The nested builder methods use Controller
            // without checking it, so they depend on this guard.
            if (Controller != null)
            {
                builder.OpenComponent<DxLoadingPanel>(0);
                builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
                builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
                builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
                // The method group is cast to RenderFragment so it becomes the delegate Blazor
                // calls to render the panel's content.
                builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildLoadingPanelContent);
                builder.CloseComponent();
            }
        }

        private void BuildLoadingPanelContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxStackLayout>(5);
            builder.AddComponentParameter(6, "CssClass", "w-100");
            builder.AddComponentParameter(7, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(8, "Items", (RenderFragment)BuildStackItems);
            builder.CloseComponent();
        }

        private void BuildStackItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdsGrid>(9);
            builder.AddComponentParameter(10, "Data", Controller.DataSource);
            builder.AddComponentParameter(11, "KeyFieldNames", Controller.KeyFieldNames);
            builder.AddComponentParameter(12, "CssClass", "mt-1");
            builder.AddAttribute(13, "Columns", (RenderFragment)BuildGridColumns);
            // The reference capture stores the created grid instance in Controller.GridRef, which
            // lets controller code call the grid directly.
            builder.AddComponentReferenceCapture(36, value => Controller.GridRef = (AdsGrid)value);
            builder.CloseComponent();

            // The form is in the tree only while ShowPopupForm is true. Turning it off removes the
            // component, and turning it on again creates a new instance. When the form is closing,
            // it calls the controller's PopupFormIsClosedAsync.
            if (Controller.ShowPopupForm)
            {
                builder.OpenComponent<ArticleIdiomaForm>(37);
                builder.AddComponentParameter(38, "RootModel", Controller.RootModel);
                builder.AddComponentParameter(39, "ArticleIdiomaPkeys", Controller.ArticleIdiomaPkeys);
                builder.AddComponentParameter(40, "PopupFormAction", Controller.PopupFormAction);
                builder.AddComponentParameter(41, "OnFormIsClosing", EventCallback.Factory.Create(this, Controller.PopupFormIsClosedAsync));
                builder.CloseComponent();
            }
        }

        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            // Hiding the built-in new button and supplying a cell template replaces the column's
            // default command content with only the edit button built below.
            builder.OpenComponent<DxGridCommandColumn>(14);
            builder.AddComponentParameter(15, "Width", "120px");
            builder.AddComponentParameter(16, "NewButtonVisible", false);
            builder.AddAttribute(17, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)BuildCommandCell);
            builder.CloseComponent();
            builder.AddMarkupContent(24, "\r\n \r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(25);
            builder.AddComponentParameter(26, "Caption", Controller.BuscarTrad("Codi idioma"));
            builder.AddComponentParameter(27, "FieldName", "CodiIdioma");
            builder.AddComponentParameter(28, "Width", "10%");
            // SortIndex 0 with ascending order makes the language code the first sort key when the
            // grid opens.
            builder.AddComponentParameter(29, "SortIndex", 0);
            builder.AddComponentParameter(30, "SortOrder", GridColumnSortOrder.Ascending);
            builder.CloseComponent();
            builder.AddMarkupContent(31, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(32);
            builder.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Nom article"));
            builder.AddComponentParameter(34, "FieldName", "NomArticle");
            builder.AddComponentParameter(35, "Width", "100%");
            builder.CloseComponent();
        }

        private RenderFragment BuildCommandCell(GridCommandColumnCellDisplayTemplateContext context)
        {
            // The returned fragment renders once per row. The lambda captures that row's context,
            // so each edit button passes its own DataItem to ModificarModelAsync.
            return builder =>
            {
                // When CanModificarRecord returns false, no button is rendered and the command
                // cell stays empty.
                if (Controller.CanModificarRecord())
                {
                    builder.OpenComponent<DxButton>(18);
                    builder.AddComponentParameter(19, "name", "tt-edit-model");
                    builder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Controller.ModificarModelAsync(context.DataItem)));
                    builder.AddComponentParameter(21, "title", Controller.BuscarTrad("Editar"));
                    builder.AddComponentParameter(22, "RenderStyle", ButtonRenderStyle.Primary);
                    builder.AddComponentParameter(23, "IconCssClass", "fa-solid fa-pen ads-icon");
                    builder.CloseComponent();
                }
            };
        }
    }
}
