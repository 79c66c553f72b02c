/*
 * Declares the CBarra grid controller, the only grid here that offers add, edit, delete and clone,
 * each through a popup form. It holds the selected CBarra keys and the parent article root model.
 */
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorComponents.Features.Grid.Controllers;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public interface ICBarraGridController : IBaseGridController,IAltaGridController,IModificarGridController,IEliminarGridController,IClonarGridController, IShowPopupFormController
    {
        CBarraPkeysReq CBarraPkeys { get; set; }
        ArticleRootModel RootModel { get; set; }
    }
}
