/*
 * Declares the grid controller for an article's ExistenciaMagatzem records, allowing only edits
 * through a popup form. It holds the selected record's keys and the parent article root model.
 */
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorComponents.Features.Grid.Controllers;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public interface IExistenciaMagatzemGridController : IBaseGridController,IModificarGridController, IShowPopupFormController
    {
        ExistenciaMagatzemPkeysReq ExistenciaMagatzemPkeys { get; set; }
        ArticleRootModel RootModel { get; set; }
    }
}
