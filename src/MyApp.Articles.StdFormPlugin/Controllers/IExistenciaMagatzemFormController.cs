/*
 * Declares the popup form controller for an article's ExistenciaMagatzem records, which can save
 * but not delete. InitFormAsync takes the parent root model, the form action, the record's keys
 * and a closing callback.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public interface  IExistenciaMagatzemFormController : IPopupController, IBaseFormController<ExistenciaMagatzemModel, ArticleRootModel>,IGuardarFormController
    {
        Task InitFormAsync(ArticleRootModel rootModel, FormAction formAction, ExistenciaMagatzemPkeysReq pkeys, EventCallback onFormIsClosing);
        bool GetIsCodiReadOnly();
    }
}
