using Newtonsoft.Json;
using System.Collections.Generic;

namespace Almero.Mobile.Models
{
    /// <summary>
    /// What the backend answers for a group: its groups and their events, in camelCase JSON.
    /// </summary>
    public class Package
    {
        public List<Group> Groups { get; set; }
        public IEnumerable<Event> Events { get; set; }

        public static Package FromJson(string json) => JsonConvert.DeserializeObject<Package>(json);
    }
}
