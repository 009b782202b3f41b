using System.Collections.Generic;

namespace CyviMex
{
    /// <summary>
    /// The parts of a directions reply the route drawing reads: the first route's encoded line
    /// and its legs.
    /// </summary>
    class DirectionParser
    {
        public List<Route> routes { get; set; }

        public class Route
        {
            public OverviewPolyline overview_polyline { get; set; }
            public List<Leg> legs { get; set; }
        }

        public class OverviewPolyline
        {
            public string points { get; set; }
        }
    }

    /// <summary>
    /// One leg of a route; distance.value is in metres.
    /// </summary>
    class Leg
    {
        public Distance distance { get; set; }

        public class Distance
        {
            public int value { get; set; }
        }
    }
}
