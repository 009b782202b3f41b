/*
 * Holds one vehicle position: a name, float coordinates, activity, package and team text, a check
 * status and identifiers. Rotation is stored as text, not as a number.
 */
namespace CyviMex.Models
{    
    class ModelCarGPS
    {

        public string name { get; set; }
        public float latitude { get; set; }
        public float longitude { get; set; }
        public string activity { get; set; }
        public string rotation { get; set; }
        public string package { get; set; }
        public string teamname { get; set; }
        public string chkstatus { get; set; }
        public string car_id { get; set; }
        public string Ime { get; set; }
        public string Sim { get; set; }
    }
}
