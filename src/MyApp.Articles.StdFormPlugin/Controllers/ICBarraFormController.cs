/*
 * Declares the popup form controller for an article's CBarra records, with save and delete.
 * InitFormAsync takes the parent root model, the form action, the CBarra keys and a closing
 * callback. The type dropdown is fed by TipusCBarresDataSource and reports selection and
 * visibility changes through its two handlers.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace MyApp.Articles.StdFormPlugin.Controllers
{
    public interface  ICBarraFormController : IPopupController, IBaseFormController<CBarraModel, ArticleRootModel>,IGuardarFormController, IEliminarFormController
    {
        Task InitFormAsync(ArticleRootModel rootModel, FormAction formAction, CBarraPkeysReq pkeys, EventCallback onFormIsClosing);
        bool GetIsCodiReadOnly();

        IList<TipusCBarraMinimalRes> TipusCBarresDataSource { get; }
        Task OnSelectedTipusCBarraEventHandlerAsync(TipusCBarraMinimalRes tipusCBarra);
        Task OnDropDownTipusCBarraVisibleChangedAsync(bool value);
    }
}
