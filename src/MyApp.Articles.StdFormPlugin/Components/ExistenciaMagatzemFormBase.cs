/*
 * Sets up a popup form for one record, named by ExistenciaMagatzemPkeys. Its inputs are handed to
 * an injected form controller, which then drives the form and requests redraws through
 * OnFormStateChanged. The handoff happens a single time, during OnInitializedAsync. Parameter
 * values that change afterwards do not reach the controller. Dispose removes the redraw
 * subscription.
 */
using Microsoft.AspNetCore.Components;
using MyApp.Articles.StdFormPlugin.Controllers;
using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using System;
using System.Threading.Tasks;

namespace MyApp.Articles.StdFormPlugin.Components
{
    public class ExistenciaMagatzemFormBase : ComponentBase, IDisposable
    {
        #region DI Services
        [Inject]
        public IExistenciaMagatzemFormController Controller { get; set; }
        #endregion

        #region Parameters
        [Parameter]
        public ArticleRootModel RootModel { get; set; }
        [Parameter]
        public FormAction PopupFormAction { get; set; }
        [Parameter]
        public ExistenciaMagatzemPkeysReq ExistenciaMagatzemPkeys { get; set; }
        [Parameter]
        public EventCallback OnFormIsClosing { get; set; }
        #endregion

        #region Lifecycle
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Both Controller and RootModel are required. If either is missing, the form is never
            // initialised and never subscribed.
            if (Controller != null && RootModel != null)
            {
                // Registering first lets state changes raised inside InitFormAsync re-render the
                // component straight away.
                Controller.OnFormStateChanged += StateHasChanged;
                await Controller.InitFormAsync(RootModel, PopupFormAction, ExistenciaMagatzemPkeys, OnFormIsClosing);
            }
        }
        #endregion

        #region Dispose
        private bool _disposed = false;

        ~ExistenciaMagatzemFormBase()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (Controller != null)
                    {
                        // When disposing is false (the finaliser), this is skipped, because other
                        // managed objects may already be gone at that point.
                        Controller.OnFormStateChanged -= StateHasChanged;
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
