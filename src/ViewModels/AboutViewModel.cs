/*
 * Supplies an About screen with read-only app, device and group text, each property recomputed on
 * every read from Xamarin.Essentials AppInfo and DeviceInfo or from ConfigStore's current group.
 */
using Almero.Mobile.Services;
using System;
using Xamarin.Essentials;

namespace Almero.Mobile.ViewModels
{
    public class AboutViewModel: BaseViewModel
    {
        public string AboutName => AppInfo.Name;
        public string Package => AppInfo.PackageName;

        public string Version => $"Version {AppInfo.VersionString}";

        public string Build => $"Build {AppInfo.BuildString}";

        public string Device => $"{DeviceInfo.Manufacturer}, {DeviceInfo.Platform} v{DeviceInfo.VersionString}";
        public string Copyright => $"Copyright {ConfigStore.CurrentGroup.Copyright}";
        public string HeaderImageUrl => ConfigStore.CurrentGroup.GroupImageUrl;
        public AboutViewModel()
        {
            Title = "About";

        }
    }

}
