using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using MyApp.Application.Abstractions;
using MyApp.Application.ArticleMagatzems.AddMagatzemArticle;
using MyApp.Application.ArticleMagatzems.DeleteMagatzemArticle;
using MyApp.Application.ArticleMagatzems.GetMagatzemArticleWithDetails;
using MyApp.Application.ArticleMagatzems.UpdateMagatzemArticle;
using MyApp.Application.Magatzems.GetMagatzem;
using MyApp.Application.Magatzems.Models;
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

namespace MyApp.Articles.StdFormPlugin.Components.ExistenciaMagatzemForm;

public partial class ExistenciaMagatzemFormTab
{
    [Inject]
    private IStringLocalizer<ExistenciaMagatzemFormTab> Loc { get; set; }

    [Inject]
    private IModulesMessengerService ModulesMessengerService { get; set; }

    [Inject]
    private IDataFetchService<ExtGetMagatzemQuery, List<MagatzemViewModel>> MagatzemDataFetchService { get; set; }

    private DataFetchAutoComplete<ExtGetMagatzemQuery, MagatzemViewModel> ExtMagatzemDataAutoComplete { get; set; }

    [Inject]
    internal ViewModelSelectorService ViewModelSelectorService { get; set; }

    [Inject]
    private IApplication Application { get; set; }

    private ExistenciaMagatzemFormViewModel? existenciaMagatzemFormViewModelOnEdit = default!;
    private Type ExistenciaMagatzemFormViewModelType = typeof(ExistenciaMagatzemFormViewModel);
    private int ExtMagatzemIdOld { get; set; }

    private LocationDTO selectedLocation = new() { Description = string.Empty, IdLocation = Guid.Empty };

    private MagatzemDTO selectedMagatzemOld = new() { Description = string.Empty, IdMagatzem = Guid.Empty };

    private void OnLocationChanged(LocationDTO newLocation)
    {
    }
    private async Task OnMagatzemEditValueChanged(ExistenciaMagatzemFormViewModel newExistenciaMagatzemFormViewModel)
    {
        if (ExtMagatzemDataAutoComplete.SelectedDataItem == null) return;
        if (EditState.EditMode == EditMode.SetValue || EditState.EditMode == EditMode.Cancel) return;
        if (existenciaMagatzemFormViewModelOnEdit != null)
        {
            existenciaMagatzemFormViewModelOnEdit.IdMagatzem =
                ExtMagatzemDataAutoComplete.SelectedDataItem.IdExtMagatzem;
        };
    }
    private async Task<List<MagatzemViewModel>?> GetMagatzemList()
    {
        MagatzemViewModelList = await Application.GetMagatzemList();
        return MagatzemViewModelList;
    }
    private void AddItem(EventArgs eventArgs)
    {
        ExtMagatzemDataAutoComplete.SelectedDataItem = null;
        base.AddItem(eventArgs);
    }
    private async Task EditItem(EventArgs eventArgs)
    {
        if (ListEditFormContainer.SelectedDataItem != null &&
            ListEditFormContainer.SelectedDataItem is ExistenciaMagatzemFormViewModel foundVm &&
            foundVm.IdMagatzem != Guid.Empty)
        {
            ExtMagatzemDataAutoComplete.SelectedDataItem = new()
            {
                IdExtMagatzem = foundVm.IdMagatzem,
                Description = foundVm.SelectedMagatzemDTO?.Description ?? string.Empty
            };
        }
        else
        {
            ExtMagatzemDataAutoComplete.SelectedDataItem = null;
        }
        await base.EditItem(eventArgs);
    }
    private async Task DeleteItem(EventArgs eventArgs)
    {
        await base.DeleteItem(eventArgs);
    }
    private async Task OnSelectionChanged(object selected)
    {
        existenciaMagatzemFormViewModelOnEdit =
            (ExistenciaMagatzemFormViewModel)ListEditFormContainer.SelectedDataItem;
        await Task.CompletedTask;
    }
}
