namespace CyviMex.Models
{
    /// <summary>
    /// A team's car now: activity is drive, idle, park, engine off, engine on or error; chkstatus
    /// is park, park2, park3 or nopark.
    /// </summary>
    public class TPCCarMarker
    {
        public string TeamCode { get; set; }
        public string LicensePlate { get; set; }
        public string WorkType { get; set; }
        public string name { get; set; }
        public string activity { get; set; }
        public string chkstatus { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public float rotation { get; set; }
        public string countWork { get; set; }
    }
}
