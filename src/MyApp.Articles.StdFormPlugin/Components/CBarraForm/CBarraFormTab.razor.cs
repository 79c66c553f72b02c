using System;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using MyApp.Application.Abstractions;
using MyApp.Application.CBarras.AddCBarra;
using MyApp.Application.CBarras.DeleteCBarra;
using MyApp.Application.CBarras.GetCBarra;
using MyApp.Application.CBarras.GetCBarrasOfArticle;
using MyApp.Application.CBarras.UpdateCBarra;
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

namespace MyApp.Articles.StdFormPlugin.Components.CBarraForm;

public partial class CBarraFormTab
{
    [Inject]
    private IStringLocalizer<CBarraFormTab> Loc { get; set; }

    [Inject]
    private IModulesMessengerService ModulesMessengerService { get; set; }

    [Inject]
    internal ViewModelSelectorService ViewModelSelectorService { get; set; }

    [Inject]
    private IApplication Application { get; set; }

    private CBarraFormViewModel? cBarraFormViewModelOnEdit = default!;
    private Type cBarraFormViewModelType = typeof(CBarraFormViewModel);
}
