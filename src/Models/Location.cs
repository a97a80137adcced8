using Newtonsoft.Json;
using Xamarin.Forms.Maps;

namespace Almero.Mobile.Models
{
    public class Location
    {
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// A map centred on the place, with a pin named after it.
        /// </summary>
        [JsonIgnore]
        public Map Map
        {
            get
            {
                var position = new Position(Latitude, Longitude);
                var map = new Map(MapSpan.FromCenterAndRadius(position, Distance.FromKilometers(1))) { HeightRequest = 200 };
                map.Pins.Add(new Pin { Label = Name, Position = position });
                return map;
            }
        }
    }
}
