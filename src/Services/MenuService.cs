/*
 * Builds the side menu for ConfigStore.SelectedEvent from two fixed entries plus one web view
 * entry per event item, sorted by Order.
 */
using Almero.Mobile.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Almero.Mobile.Services
{
    public class MenuService
    {
        public MenuService()
        {

        }
        public static List<Item> LoadMenuItems()
        {
            var menuItems = new List<Item>()
            {
                new Item { View = NavView.EventDashboardViewModel, Title = "Event Details", Order = 1 },
                new Item { View = NavView.AboutViewModel, Title = "About", Order = 999 }
            };
            // Requires ConfigStore.SelectedEvent and its Items to be set.
            foreach (var item in ConfigStore.SelectedEvent.Items)
            {
                menuItems.Add(new Item {
                    Title = item.Title,
                    Type = item.Type,
                    Url = item.Url,
                    View = NavView.WebViewModel,
                    Order = item.Order
                });
            }
            
            // OrderBy is stable, so with orders 1, 5 and 999 an item with Order 5 falls between
            // the fixed entries, and an item tied with a fixed entry comes after it.
            return menuItems.OrderBy(x => x.Order).ToList();
        }
    }
}
