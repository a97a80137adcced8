/*
 * Code-behind for an event detail page that hands back navigation and page appearance to the
 * EventDetailViewModel in BindingContext. On appearance, it first switches the description label
 * to HTML rendering when the event's text type is "Html". Both handlers report any exception to
 * App Center Crashes, tagged with module and method, and log it to the console.
 */
using Almero.Mobile.ViewModels;
using System;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Almero.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetail : ContentPage
    {
        public EventDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void, nothing awaits this handler, so its own catch is the only place a
        /// failed navigation is seen.
        /// </summary>
        async void BackItem_Clicked(object sender, EventArgs e)
        {
            System.Console.WriteLine($"Almero.Mobile.Views.EventDetail.BackItem_Clicked - Click");
            try
            {
                await ((EventDetailViewModel)BindingContext).NavigateBack();
            }
            catch (Exception ex)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>
	            {
		            { "Module", "EventDetail.xaml.cs" },
		            { "Method", "BackItem_Clicked" },
	            };
                Crashes.TrackError(ex, properties);

                System.Console.WriteLine($"Almero.Mobile.Views.EventDetail.BackItem_Clicked - {ex}");
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A null Event or a BindingContext of another type throws before the view model's
            // OnAppearing, so that call is skipped.
            try
            {
				// Check description type
				if (((EventDetailViewModel)BindingContext).Event.TextType == "Html")
                {
					// Any other text type leaves the label's existing setting unchanged.
					lblDescription.TextType = TextType.Html;
				}

                ((EventDetailViewModel)BindingContext).OnAppearing();
            }
            catch (Exception ex)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>
	            {
		            { "Module", "EventDetail.xaml.cs" },
		            { "Method", "OnAppearing" },
	            };
                Crashes.TrackError(ex, properties);

                System.Console.WriteLine($"Almero.Mobile.Views.EventDetail.OnAppearing - {ex}");
            }
        }
    }
}
