/*
 * Supplies the menu header and items for ConfigStore.SelectedEvent.
 */
using Almero.Mobile.Models;
using Almero.Mobile.Services;

using System.Collections.ObjectModel;

namespace Almero.Mobile.ViewModels
{
    public class MenuPageViewModel
    {
        public string MenuHeader { get { return ConfigStore.SelectedEvent.Name; } }

        /// <summary>
        /// Every read rebuilds the list through MenuService.
        /// </summary>
        public ObservableCollection<Item> MenuItems { get { return new ObservableCollection<Item>(MenuService.LoadMenuItems()); } }
    }
}
