/*
 * Static settings and shared state for the app: backend address and group id, map and App Center
 * keys, and the current group, package and selected event. LoadData builds ApiUrl from BackendUrl
 * and CurrentGroupId, fetches the package, then loads the theme, in that order.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Almero.Mobile.Services
{
    public static class ConfigStore
    {
        /// <summary>
        /// Resolved through DependencyService on every access.
        /// </summary>
        static Backend backend => DependencyService.Get<Backend>();
               
        public static string GoogleMapsAuthToken = "<GOOGLE_MAPS_API_KEY>";
        public static string BingMapsAuthToken = "<BING_MAPS_API_KEY>";
        
        public static string CurrentGroupId = "b5bd94a2-fe3b-4059-be76-1ebc7be2beed";        
        public static string ApiUrl { get; set; }
        /// <summary>
        /// The events backend's base address; the start may point it elsewhere.
        /// </summary>
        public static string BackendUrl { get; set; } = "https://events-backend.example";

        /// <summary>
        /// Set by PackageService.FilterByGroupId; keeps its earlier value when no group in a new
        /// package matches.
        /// </summary>
        public static Models.Group CurrentGroup { get; set; }
        public static Models.Package CurrentPackage { get; set; }
        /// <summary>
        /// Set by HomePageViewModel when an event is chosen, and read by the menu code.
        /// </summary>
        public static Models.Event SelectedEvent { get; set; }
        
        public static string AppCenterAndroid = "<APPCENTER_ANDROID_APP_SECRET>";
        public static string AppCenterUWP = "<APPCENTER_UWP_APP_SECRET>";
        public static string AppCenteriOS = "<APPCENTER_IOS_APP_SECRET>";
        public static async Task LoadData()
        {
            // ApiUrl must be built before the fetch, because getPackageFromApi reads it.
            ApiUrl = BackendUrl + "/api/GetByGroupId?groupId=" + CurrentGroupId;
            await backend.getPackageFromApi();
            await ThemeService.LoadTheme();
        }
    }
}
