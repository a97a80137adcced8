using System.Threading.Tasks;
using Xamarin.Forms;

namespace Almero.Mobile.Services
{
    public static class ThemeService
    {
        /// <summary>
        /// Puts the current group's navigation-bar colours into the app's resources; with no group
        /// loaded the default theme stays.
        /// </summary>
        public static Task LoadTheme()
        {
            var group = ConfigStore.CurrentGroup;
            if (group != null)
            {
                Application.Current.Resources["NavigationBarBackgroundColor"] = Color.FromHex(group.NavigationBarBackgroundColor);
                Application.Current.Resources["NavigationBarTextColor"] = Color.FromHex(group.NavigationBarTextColor);
            }
            return Task.CompletedTask;
        }
    }
}
