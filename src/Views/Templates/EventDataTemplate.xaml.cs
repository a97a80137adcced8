/*
 * Code-behind of an event view whose layout comes wholly from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Almero.Mobile.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDataTemplate : ContentView
    {
        public EventDataTemplate()
        {
            InitializeComponent();
        }
    }
}
