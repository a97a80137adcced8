/*
 * Checks PackageService and MenuService directly on the shared static ConfigStore state; parallel
 * runs are turned off for the whole assembly so tests touching that state do not overlap.
 */
using Almero.Mobile.Models;
using Almero.Mobile.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Almero.Mobile.Tests;

public class ServiceTests
{
    /// <summary>
    /// Three events across two groups, with group a's A1 and A2 split by B1, so the filter must
    /// keep their order.
    /// </summary>
    static Package TwoGroups() => new()
    {
        Groups = new() { new Group { GroupId = "a", Name = "A" }, new Group { GroupId = "b", Name = "B" } },
        Events = new List<Event> { new() { GroupId = "a", Name = "A1" }, new() { GroupId = "b", Name = "B1" }, new() { GroupId = "a", Name = "A2" } }
    };

    [Fact]
    public void FilterByGroupIdKeepsOnlyTheGroupsEvents()
    {
        PackageService.FilterByGroupId("a", TwoGroups());

        Assert.Equal("A", ConfigStore.CurrentGroup.Name);
        Assert.Equal(new[] { "A1", "A2" }, ConfigStore.CurrentPackage.Events.Select(e => e.Name));
    }

    [Fact]
    public void FilterByAnUnknownGroupLeavesTheCurrentGroup()
    {
        // Selecting b first sets a current group; the unknown c then keeps B as current but leaves
        // no events.
        PackageService.FilterByGroupId("b", TwoGroups());
        PackageService.FilterByGroupId("c", TwoGroups());

        Assert.Equal("B", ConfigStore.CurrentGroup.Name);
        Assert.Empty(ConfigStore.CurrentPackage.Events);
    }

    [Fact]
    public void MenuHasEventDetailsThenTheLinksByOrderThenAbout()
    {
        // The links are listed out of order (5 before 2) to show the menu sorts them by Order.
        ConfigStore.SelectedEvent = new Event
        {
            Items = new() { new Item { Title = "Late", Order = 5, Type = ItemType.Web }, new Item { Title = "Early", Order = 2, Type = ItemType.Web } }
        };

        var menu = MenuService.LoadMenuItems();

        Assert.Equal(new[] { "Event Details", "Early", "Late", "About" }, menu.Select(i => i.Title));
        Assert.Equal(new[] { NavView.EventDashboardViewModel, NavView.WebViewModel, NavView.WebViewModel, NavView.AboutViewModel }, menu.Select(i => i.View));
    }
}
