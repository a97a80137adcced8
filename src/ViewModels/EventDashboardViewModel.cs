/*
 * A view model with no state of its own; its initialization hands the navigation data to the base
 * class unchanged.
 */
using Almero.Mobile.Models;
using Almero.Mobile.Services;
using Almero.Mobile.Views;
using System.Threading.Tasks;

namespace Almero.Mobile.ViewModels
{
    public class EventDashboardViewModel:BaseViewModel
    {
        public override Task InitializeAsync(object navigationData)
        {
            return base.InitializeAsync(navigationData);
        }

        public EventDashboardViewModel()
        {
        }
    }
}
