using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using MyApp.Application.Abstractions;
using MyApp.Application.Articles.GetArticle;
using MyApp.Application.Families.GetFamiliaById;
using MyApp.Application.Fusions.GetFusion;
using MyApp.Application.Fusions.GetFusionById;
using MyApp.Application.Fusions.Models;
using MyApp.Application.Tarifas.GetTarifa;
using MyApp.Application.Tarifas.Models;
using MyApp.Application.Tarifas.UpdateTarifa;
using MyApp.Facade.UI.Abstractions;
using MyApp.CBComponents.Grid.Abstractions.CommandsToolbar;
using MyApp.CBComponents.Grid.Abstractions.DataGridModels;
using MyApp.CBComponents.Grid.Abstractions.Grid;
using MyApp.CBComponents.Grid.Abstractions.RowMenu;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.BuildingBlocks;
using MyApp.CBComponents.EditForm.EditContainer.Abstractions;
using MyApp.CBComponents.EditForm.EditContainer.Model;
using MyApp.Common;
using MyApp.DataAccessServices;
using MyApp.Facade.UI;
using MyApp.Presentation.Services.Messaging;
using MyApp.Presentation.Services.Navigation;
using MyApp.Presentation.Services.Notifications;
using Blazored.FluentValidation;
using MyApp.Articles.StdSharedPlugin.Components.Localizations;

namespace MyApp.Articles.StdFormPlugin.Components.ArticleFormTarifaTab;

public partial class ArticleFormTarifaTab
{
    [Inject]
    private IStringLocalizer<ArticleFormTarifaTab> Loc { get; set; }

    [Inject]
    private IModulesMessengerService ModulesMessengerService { get; set; }

    [Inject]
    internal ViewModelSelectorService ViewModelSelectorService { get; set; }

    [Inject]
    private IApplication Application { get; set; }

    [Parameter]
    public Guid ExtArticleId { get; set; }

    [Parameter]
    public string ArticleDescrip { get; set; }

    [Parameter]
    public Guid BasedArticleRefNumId { get; set; }
}
