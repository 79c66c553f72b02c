/*
 * Binds a Blazor grid component to an injected controller that loads and manages the grid. The
 * component gives the controller its StateHasChanged method through OnStateChanged. It hands over
 * RootModel on every parameter set, and calls InitGridAsync once after the first render. Blazor's
 * lifecycle order means the model has been forwarded before InitGridAsync runs. Disposal undoes
 * the subscription so the controller no longer calls into this component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore.Query;
using MyApp.Articles.StdFormPlugin.Controllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using System;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Components
{
    public class ExistenciaMagatzemGridBase : ComponentBase, IDisposable
    {
        #region DI Services
        [Inject]
        public IExistenciaMagatzemGridController Controller { get; set; }
        #endregion

        #region Parameters
        [Parameter]
        public ArticleRootModel RootModel { get; set; }
        #endregion

        #region Lifecycle
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // This subscribes regardless of RootModel, so the controller can trigger redraws from
            // the start.
            if (Controller != null)
            {
                Controller.OnStateChanged += StateHasChanged;
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            // Forward parameters to controller
            if (Controller == null || RootModel == null) return;

            // This is re-applied whenever the parent supplies parameters. A null RootModel leaves
            // the controller's earlier value unchanged.
            Controller.RootModel = RootModel;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            if (!firstRender || Controller == null) return;

            // The grid is set up only after the first render, once its markup exists. Later
            // renders skip this step.
            await Controller.InitGridAsync();
        }
        #endregion

        #region Dispose
        private bool _disposed = false;

        ~ExistenciaMagatzemGridBase()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The _disposed flag turns every Dispose call after the first into a no-op.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (Controller != null)
                    {
                        Controller.OnStateChanged -= StateHasChanged;
                    }
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
