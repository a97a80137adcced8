namespace Almero.Mobile.Models
{
    public class Group
    {
        /// <summary>
        /// Matched against Event.GroupId to pick this group's events.
        /// </summary>
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string Copyright { get; set; }
        public string GroupImageUrl { get; set; }
        public string NavigationBarBackgroundColor { get; set; }
        public string NavigationBarTextColor { get; set; }
    }
}
