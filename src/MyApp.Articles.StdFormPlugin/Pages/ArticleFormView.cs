/*
 * Works out whether the article page should create, clone or edit an article, from the route Id
 * and the "clone" query parameter, and renders the article form in that mode. The base class sets
 * FormAction each time parameters are set. The page then passes Id and FormAction to ArticleForm,
 * keyed on both, so a change to either builds a fresh form. The page runs in interactive server
 * mode with prerendering turned off.
 */
using Microsoft.AspNetCore.Authorization;
namespace MyApp.Articles.StdFormPlugin.Pages;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MyApp.Articles.StdFormPlugin.Components;
using MyApp.Articles.StdFormPlugin.Infrastructure;
using MyApp.Articles.StdSharedPlugin.State;
using MyApp.Common.Enums;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

/// <summary>
/// Class ArticleFormViewBase
///
/// This class resolves the form action from the route and the query string
/// during the component lifecycle.
/// </summary>
public class ArticleFormViewBase : ComponentBase
{
    [Inject]
    public NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    public IArticleGridPageState PageStatus { get; set; } = null!;

    [Parameter]
    public Guid Id { get; set; }
    public FormAction FormAction { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        // The "/article_form/" route has no Id segment, so Id stays Guid.Empty and the form opens
        // for a new article.
        if (Guid.Empty == Id)
        {
            FormAction = FormAction.Alta;
        }
        else
        {
            var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
            // Only an Id plus a "clone" parameter can give Clonar; an Id without it always gives
            // Modificar.
            if (QueryHelpers.ParseQuery(uri.Query).TryGetValue("clone", out var clone))
            {
                // "?clone=true" or "?clone=True" gives Clonar and "?clone=false" gives Modificar;
                // Convert.ToBoolean throws FormatException for any other text, including an empty
                // value.
                FormAction = Convert.ToBoolean(clone.ToString()) ? FormAction.Clonar : FormAction.Modificar;
            }
            else
            {
                FormAction = FormAction.Modificar;
            }
        }
    }


    public bool Skeleton = false;
}

/// <summary>
/// Class ArticleFormView
///
/// This page hosts the article form for the resolved form action.
/// </summary>
[Authorize(Roles = "Admin,User,ResponsableMagatzem")]
[Route("/article_form/")]
[Route("/article_form/{Id:guid}")]
[ArticleFormView.ServerRenderMode]
public class ArticleFormView : ArticleFormViewBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<title>Manteniment Articles Plugin</title>\r\n\r\n");
        builder.OpenComponent<MyApp.BlazorComponents.AdsToast.AdsToast>(1);
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n");
        builder.OpenComponent<ArticleForm>(3);
        // Keying on the pair means that moving from cloning to editing the same Id makes Blazor
        // drop the old ArticleForm and create a new one, instead of reusing its state.
        builder.SetKey((Id, FormAction));
        builder.AddComponentParameter(4, "Id", Id);
        builder.AddComponentParameter(5, "FormAction", FormAction);
        builder.CloseComponent();
    }

    private sealed class ServerRenderModeAttribute : RenderModeAttribute
    {
        /// <summary>
        /// Passing false turns off prerendering, so the page renders only once the interactive
        /// server circuit is running.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveServerRenderMode(false);
    }
}
