/*
 * An event of one group as the backend's JSON gives it, with its place and menu entries.
 */
using System;
using System.Collections.Generic;

namespace Almero.Mobile.Models
{
    public class Event
    {
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TextType { get; set; }
        public string HeaderImageUrl { get; set; }
        public DateTime When { get; set; }
        public string WhenDay => When.Day.ToString();
        /// <summary>
        /// Month name abbreviated in the current culture, then upper-cased: April gives APR with
        /// English names.
        /// </summary>
        public string WhenMonth => When.ToString("MMM").ToUpper();
        public Location Location { get; set; }
        public List<Item> Items { get; set; }
    }
}
