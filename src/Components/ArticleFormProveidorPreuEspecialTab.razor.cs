using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.Articles.StdFormPlugin.Facade.UI.Tab;
using MyApp.Articles.StdFormPlugin.Repositories;
using MyApp.Articles.StdFormPlugin.ViewModels;
using MyApp.Articles.StdFormPlugin.ViewModels.Primary;
using MyApp.BlazorComponents;
using MyApp.Commands.Toolbar;
using MyApp.Domain.Common;
using MyApp.Domain.Interfaces;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;
using MyApp.Models.Article;
using MyApp.Navigation.Abstractions;
using MyApp.QueryServices.DevExpress;

namespace MyApp.Articles.StdFormPlugin.Components;

public class ArticleFormProveidorPreuEspecialTab : ArticleFormProveidorPreuEspecialTabBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddContent(0, RenderFragment);
    }
}
