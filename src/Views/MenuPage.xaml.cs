using Almero.Mobile.Models;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Almero.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the selected entry in the dashboard and clears the selection, so the same entry
        /// can be chosen again.
        /// </summary>
        async void MenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.FirstOrDefault() is Item item)
            {
                ((CollectionView)sender).SelectedItem = null;
                await ((EventDashboard)Application.Current.MainPage).NavigateFromMenu(item);
            }
        }
    }
}
