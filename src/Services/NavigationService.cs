using Almero.Mobile.ViewModels;
using Almero.Mobile.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Almero.Mobile.Services
{
    /// <summary>
    /// Shows a page by its view model, as the app's MainPage.
    /// </summary>
    public class NavigationService
    {
        public static NavigationService Instance { get; } = new NavigationService();

        static readonly Dictionary<Type, Type> pages = new Dictionary<Type, Type>
        {
            { typeof(EventDashboardViewModel), typeof(EventDashboard) }
        };

        /// <summary>
        /// Shows a new HomePage inside a NavigationPage.
        /// </summary>
        public Task InitializeAsync()
        {
            Application.Current.MainPage = new NavigationPage(new HomePage());
            return Task.CompletedTask;
        }

        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel
        {
            var page = (Page)Activator.CreateInstance(pages[typeof(TViewModel)]);
            Application.Current.MainPage = page;
            return ((BaseViewModel)page.BindingContext).InitializeAsync(parameter);
        }
    }
}
