// Stand-in for Xamarin.Forms.Maps, which no registry here serves: a map view that holds its
// region and pins; no map is drawn.
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public Map(MapSpan region)
        {
            // Set at once here; Xamarin.Forms leaves VisibleRegion null until a renderer sets it.
            VisibleRegion = region;
        }

        public MapSpan VisibleRegion { get; }
        /// <summary>
        /// Takes pins without a Label, which Xamarin.Forms rejects.
        /// </summary>
        public IList<Pin> Pins { get; } = new List<Pin>();
    }

    public class Pin
    {
        public string Label { get; set; }
        public Position Position { get; set; }
    }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public struct Distance
    {
        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000);
    }
}
