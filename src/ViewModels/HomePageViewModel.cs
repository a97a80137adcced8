/*
 * View model for the list of the current group's events, with loading and alert flags. The
 * constructor subscribes to Backend's "getPackageFromApi" and "MsgAlert" messages. The LoadEvents
 * command calls ConfigStore.LoadData, and the package that Backend then sends refills Events
 * through refreshDataOnUI. OnAppearing redraws from the cached ConfigStore.CurrentPackage.
 * Choosing an event stores it in ConfigStore.SelectedEvent and navigates to its dashboard.
 */
using Almero.Mobile.Models;
using Almero.Mobile.Services;
using Almero.Mobile.Views;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace Almero.Mobile.ViewModels
{
    public class HomePageViewModel : BaseViewModel
    {
        public bool ShowAlert { get { return showAlert; } set { SetProperty(ref showAlert, value); } }
        public string AlertMsg
        {
            get { return alertMsg; }
            set { SetProperty(ref alertMsg, value); }
        }
        
        public string LoadingMessage { get { return "... loading ..."; } }
        public bool ShowLoading { get { return showLoading; } set { SetProperty(ref showLoading, value); }  }
        
        public ObservableCollection<Event> Events { get; set; }
        public Group CurrentGroup { get; set; }
        public Command LoadEvents { get; set; }

        /// <summary>
        /// A new Command is created on every read of this property.
        /// </summary>
        public ICommand SelectCommand => new Command(NavigateToEventDashboard);
        public Event SelectedEvent
        {
            get { return _selectedEvent; }
            set
            {
                _selectedEvent = value;
                OnPropertyChanged();
            }
        }
        private Event _selectedEvent;
        private bool showAlert;
        private bool showLoading;
        private string alertMsg = string.Empty;
        public HomePageViewModel()
        {
            ShowAlert = false;
            ShowLoading = true;
            Events = new ObservableCollection<Event>();
            LoadEvents = new Command(async () => await getDataFromBackEnd());
            // The handlers run whenever any Backend sends these message names, including fetches
            // this view model did not start.
            MessagingCenter.Subscribe<Backend, Package>(this, "getPackageFromApi", refreshDataOnUI);
            MessagingCenter.Subscribe<Backend, GenericMessage>(this, "MsgAlert", showMsgAlert);            
        }

        #region privates
        public void OnAppearing()
        {
            if (ConfigStore.CurrentPackage != null)
            {
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The sender is passed as null; refreshDataOnUI does not use it.
                    refreshDataOnUI(null, ConfigStore.CurrentPackage);
                });
            }            
        }

        async Task getDataFromBackEnd()
        {
            var properties = new Dictionary<string, string>{
                {"Module", "HomePageViewModel.cs"},
                {"Method", "getDataFromBackEnd"}
            };
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Pull to Refresh", properties);
            System.Console.WriteLine("HomePageViewModel.getDataFromBackEnd - Pull to Refresh");            
            // The loading indicator shows again and the alert is hidden before each reload; a
            // package or an alert message later hides the indicator.
            ShowLoading = true;
            ShowAlert = false;
            // Failures are reported through the "MsgAlert" message; non-HTTP exceptions are also
            // rethrown, and end here, as the alert already shows them.
            try
            {
                await ConfigStore.LoadData();
            }
            catch (Exception)
            {
            }
            // IsBusy is cleared whether the load succeeded or failed.
            IsBusy = false;
        }

        private void NavigateToEventDashboard()
        {
            // Stored before navigation because the menu built for the dashboard reads
            // ConfigStore.SelectedEvent.
            ConfigStore.SelectedEvent = this.SelectedEvent;
            var properties = new Dictionary<string, string>{
                {"Title", this.SelectedEvent.Name},
            };
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Navigate", properties);
            NavigationService.Instance.NavigateToAsync<EventDashboardViewModel>(this.SelectedEvent);
        }
        #endregion privates
        private void showMsgAlert(Backend bck, GenericMessage gnMessage)
        {
            ShowAlert = true;
            ShowLoading = false;
            AlertMsg = gnMessage.Description;
        }
        private void refreshDataOnUI(Backend bck, Package pck)
        {
            // pck.Events is enumerated here, again for the check and the loop, and again in the
            // event name, so the group filter runs each time.
            System.Console.WriteLine($"HomePageViewModel.refreshDataOnUI - Events: { pck.Events.Count() }");
            try 
            { 
                if (Events != null)
                {
                    Events.Clear();
                }
                // With no events, only the loading indicator is hidden; Title and the alert stay
                // as they were.
                if (pck.Events.Count() > 0)
                {
                    // Requires ConfigStore.CurrentGroup to be set; an exception here is reported
                    // and rethrown.
                    Title = ConfigStore.CurrentGroup.Name;
                    ShowLoading = false;
                    foreach (var evnt in pck.Events)
                    {
                        Events.Add(evnt);
                    }
                    var properties = new Dictionary<string, string>{
                        {"Module", "HomePageViewModel.cs"},
                        {"Method", "refreshDataOnUI"}
                    };
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"Events Loaded - { pck.Events.Count() }", properties);
                }
                else
                {
                    ShowLoading = false;                
                }
            }
            catch (Exception ex)
            {
                var properties = new Dictionary<string, string>{
                    {"Module", "HomePageViewModel.cs"},
                    {"Method", "refreshDataOnUI"}
                };
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, properties);
                throw;
            }
            finally { IsBusy = false; }
        }

    }
}
