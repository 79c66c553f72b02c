/*
 * Declares the popup form controller for an article's ArticleIdioma records, which supports saving
 * but not deleting. InitFormAsync receives the parent article root model, the form action, the
 * record's keys and a callback for when the form is closing.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Articles.StdSharedPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Controllers;

public interface IArticleIdiomaFormController : IPopupController, IBaseFormController<ArticleIdiomaModel, ArticleRootModel>, IGuardarFormController
{
    Task InitFormAsync(ArticleRootModel rootModel, FormAction formAction, ArticleIdiomaPkeysReq pkeys, EventCallback onFormIsClosing);
    bool GetIsCodiReadOnly();
}
