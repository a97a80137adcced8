/*
 * Presents the event selected in ConfigStore under the current group's name, and goes back by
 * calling InitializeAsync on the shared NavigationService instance.
 */
using Almero.Mobile.Models;
using Almero.Mobile.Services;
using Almero.Mobile.Views;
using System;
using System.Threading.Tasks;

namespace Almero.Mobile.ViewModels
{
    public class EventDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Read on each access, so bindings see whatever ConfigStore.SelectedEvent holds at that
        /// moment.
        /// </summary>
        public Event Event => ConfigStore.SelectedEvent;
        public EventDetailViewModel()
        {
            // Taken once at construction, so a later group change leaves the title as it was.
            Title = ConfigStore.CurrentGroup.Name;
        }
        public void OnAppearing()
        {
        }


        public async Task NavigateBack()
        {
            await NavigationService.Instance.InitializeAsync();
        }

        public override Task InitializeAsync(object navigationData)
        {
           
            return base.InitializeAsync(navigationData);
           
        }
    }
}
