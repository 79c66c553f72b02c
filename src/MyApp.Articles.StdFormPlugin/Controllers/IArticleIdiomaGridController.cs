/*
 * Declares the grid controller that lists an article's ArticleIdioma records and allows only edits
 * through a popup form. It holds the selected record's keys and the parent article root model.
 */
using Microsoft.AspNetCore.Components;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorComponents.Features.Grid.Controllers;
using MyApp.BlazorServer.Abstractions.ViewControllers;

namespace MyApp.Articles.StdFormPlugin.Controllers;

public interface IArticleIdiomaGridController : IBaseGridController, IModificarGridController, IShowPopupFormController
{
    ArticleIdiomaPkeysReq ArticleIdiomaPkeys { get; set; }
    ArticleRootModel RootModel { get; set; }
}
