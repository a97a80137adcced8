/*
 * Shows a web page in a Xamarin.Forms page, taking its URL and title from a WebViewModel binding
 * context each time the page appears. A loading image and label stay visible while the WebView
 * navigates.
 */
using Almero.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#nullable enable

namespace Almero.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Web : ContentPage
    {
        public Web() => InitializeComponent();

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // BindingContext must already be a non-null WebViewModel when the page appears, or
            // this cast or the next line throws.
            var bindingContext = (WebViewModel) BindingContext;
            wbView.Source = bindingContext.Url;
            Title = bindingContext.Title;
        }

        void webviewNavigating(object sender, WebNavigatingEventArgs e)
        {
            imgLoading.IsVisible =
                labelLoading.IsVisible = true;
        }

        void webviewNavigated(object sender, WebNavigatedEventArgs e)
        {
            imgLoading.IsVisible =
                labelLoading.IsVisible = false;
        }
    }
}
