using DevExpress.Blazor;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using MyApp.Application.Abstractions;
using MyApp.Application.ArticleGroups.GetArticleGroup;
using MyApp.Application.Articles.AddArticle;
using MyApp.Application.Articles.DeleteArticle;
using MyApp.Application.Articles.GetArticle;
using MyApp.Application.Articles.Models;
using MyApp.Application.Articles.UpdateArticle;
using MyApp.Application.DiscountCards.Models;
using MyApp.Application.DiscountTypes.GetDiscountType;
using MyApp.Application.DiscountTypes.Models;
using MyApp.Application.Familias.Models;
using MyApp.Application.Families.GetFamiliaById;
using MyApp.Application.Families.GetFamilies;
using MyApp.Application.Families.GetFamily;
using MyApp.Application.Fusions.GetFusions;
using MyApp.Application.Fusions.Models;
using MyApp.Application.Providers.Models;
using MyApp.Application.Tarifas.GetDefaultTarifa;
using MyApp.Application.Tarifas.Models;
using MyApp.BlazorServer.Abstractions.DynamicQynamicParamQuery;
using MyApp.BlazorServer.Abstractions.Localizations;
using MyApp.Common;
using MyApp.CommonPlugin;
using MyApp.DataAccessServices;
using MyApp.Domain;
using MyApp.Domain.Entities;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;
using MyApp.FormTabPlugin.Abstractions;
using MyApp.Presentation.Services.Messaging;
using MyApp.Presentation.Services.Navigation;
using MyApp.Presentation.Services.Notifications;
using Blazored.FluentValidation;
using FluentValidation.Results;
using MyApp.Articles.StdSharedPlugin.Components.Localizations;

namespace MyApp.Articles.StdFormPlugin.Components.ArticleForm;

public partial class ArticleFormTab
{
    [Inject]
    private IStringLocalizer<ArticleFormTab> Loc { get; set; }

    [Inject]
    private IModulesMessengerService ModulesMessengerService { get; set; }

    [Inject]
    internal ViewModelSelectorService ViewModelSelectorService { get; set; }

    [Inject]
    private IApplication Application { get; set; }
}
