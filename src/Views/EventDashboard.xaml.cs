/*
 * Swaps a master-detail shell's detail pane to the page a menu item names. NavigateFromMenu first
 * sends a "Navigate" analytics event, then looks up a NavigationPage cached under the item's view
 * id, building one on first use. Web items get a new page every time, so the current URL is shown.
 * On Android it waits briefly before closing the menu.
 */
using Almero.Mobile.Models;
using Almero.Mobile.ViewModels;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Almero.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class EventDashboard : MasterDetailPage
    {
        /// <summary>
        /// Detail pages keyed by the int value of NavView, so each page other than a web page is
        /// built once and reused.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public EventDashboard()
        {
            InitializeComponent();
            MasterBehavior = MasterBehavior.SplitOnPortrait;
            // The detail page built in XAML is cached under the id of EventDashboardViewModel, so
            // the "Event Details" menu entry reuses it.
            MenuPages.Add((int)NavView.EventDashboardViewModel, (NavigationPage)Detail);
        }

        public async Task NavigateFromMenu(Item item)
        {
            var title = item.Title;
            // Example: selected event "Expo" and item "About" give the title "Expo - About".
            if (Services.ConfigStore.SelectedEvent != null) title = Services.ConfigStore.SelectedEvent.Name + " - " + item.Title;
            var analyticEvent = new Dictionary<string, string>
            {
                { "Title", title },
                { "Url", item.Url },
            };
            Analytics.TrackEvent("Navigate", analyticEvent);

            var id = (int)item.View;
            // Web items are rebuilt even when cached, because the cached page is bound to the
            // previous URL.
            if (!MenuPages.ContainsKey(id) || item.Type == ItemType.Web)
            {
                switch (item.View)
                {
                    case NavView.HomePageViewModel:
                        MenuPages.Add(id, new NavigationPage(new HomePage()));
                        break;
                    case NavView.EventDashboardViewModel:
                        MenuPages.Add(id, new NavigationPage(new EventDetail()));
                        break;
                    case NavView.WebViewModel:
                        var page = new Web();
                        page.BindingContext = new WebViewModel { Url = item.Url, Title = item.Title };
                        // Remove comes first because Add throws on an existing key.
                        MenuPages.Remove(id);
                        MenuPages.Add(id, new NavigationPage(page));
                        break;
                    case NavView.AboutViewModel:
                        MenuPages.Add(id, new NavigationPage(new AboutPage()));
                        break;

                }

            }

            // If item.View matches no case and nothing is cached, this indexer throws
            // KeyNotFoundException.
            var newPage = MenuPages[id];

            // When the page is already the detail, nothing is reassigned and the menu is left
            // open.
            if (newPage != null && Detail != newPage)
            {
                Detail = newPage;
                if (Device.RuntimePlatform == Device.Android)
                    await Task.Delay(100);
                IsPresented = false;
            }
        }
    }
}
