/*
 * Sets up the Xamarin.Forms application: the constructor loads the XAML, registers Backend and
 * MenuService, then starts the shared navigation service, and OnStart starts App Center before
 * loading configuration.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Almero.Mobile.Services;

namespace Almero.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // Registered before InitNavigation, so both types can already be resolved through
            // DependencyService when navigation starts.
            DependencyService.Register<Backend>();
            DependencyService.Register<MenuService>();

            InitNavigation();
        }

        private Task InitNavigation()
        {
            return NavigationService.Instance.InitializeAsync();
        }

        /// <summary>
        /// The App Center secret is built as one string of "android=…;uwp=…;ios=…;" entries, and
        /// the SDK uses the entry for the platform the app runs on.
        /// </summary>
        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start("android=" + ConfigStore.AppCenterAndroid +
                    ";uwp=" + ConfigStore.AppCenterUWP +
                    ";ios=" + ConfigStore.AppCenteriOS + ";", typeof(Analytics), typeof(Crashes));

            ConfigStore.LoadData();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
