using System.Collections.Generic;

namespace CyviMex
{
    /// <summary>
    /// One network node record, with its GPON items attached in Item.
    /// </summary>
    public class NetworkDslam
    {
        public string Location { get; set; }
        public string Province { get; set; }
        public string Area { get; set; }
        public string Amphur { get; set; }
        /// <summary>
        /// Coordinates are float, so only about seven significant digits survive deserialization.
        /// </summary>
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public string RON { get; set; }
        public string Dslam { get; set; }
        public string Model { get; set; }
        public string IP { get; set; }
        public string Inservice { get; set; }
        public string Detail { get; set; }
        public string IsFTTX { get; set; }
        public string Status { get; set; }
        public string Cluster { get; set; }
        /// <summary>
        /// May be null when the payload has no item list; check before iterating.
        /// </summary>
        public List<NetworkDslamItem> Item { get; set; }
    }
}
