namespace Almero.Mobile.Models
{
    /// <summary>
    /// A menu entry: a fixed page, or one of the event's web links.
    /// </summary>
    public class Item
    {
        public string Title { get; set; }
        public string Url { get; set; }
        public ItemType Type { get; set; }
        public int Order { get; set; }
        public NavView View { get; set; }
    }

    public enum ItemType
    {
        Page,
        Web
    }

    /// <summary>
    /// The page a menu entry opens. EventDashboard caches its own detail page under 0.
    /// </summary>
    public enum NavView
    {
        EventDashboardViewModel = 0,
        HomePageViewModel,
        WebViewModel,
        AboutViewModel
    }
}
