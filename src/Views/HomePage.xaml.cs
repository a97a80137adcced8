/*
 * Code-behind for a Xamarin.Forms page that passes each appearance to its HomePageViewModel and
 * reports, rather than rethrows, any resulting exception to App Center.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Almero.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A BindingContext of another type throws here, and a null one throws on the next
                // line; both reach the catch.
                var viewModel = (ViewModels.HomePageViewModel)BindingContext;
                viewModel.OnAppearing();
            }
            catch (Exception ex)
            {
                Dictionary<string, string> analytic_and_crash_parameters = new Dictionary<string, string>();
                analytic_and_crash_parameters.Add("Module", "HomePage.cs");
                analytic_and_crash_parameters.Add("Method", "OnAppearing");
                // Module and Method tag the report in App Center.
                Crashes.TrackError(ex, analytic_and_crash_parameters);
                Console.WriteLine("Almero.Mobile.Views.HomePage.OnAppearing - " + ex.ToString());
            }
        }
    }
}
