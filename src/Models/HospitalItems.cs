/*
 * Holds one hospital's identity, capacity, contact details and coordinates. Latitude, longitude
 * and distance are floats, while counts such as Beds stay strings.
 */
using Android.Gms.Maps.Model;

namespace CyviMex.Models
{
    class HospitalItems
    {
        public string HospitalID { get; set; }
        public string Province { get; set; }
        public string HospitalName { get; set; }
        public string Potential { get; set; }
        public string Beds { get; set; }
        public string GovOwner { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public string HospitalAddress { get; set; }
        public string ContactNo { get; set; }
        public string WebPage { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// Not derived from Latitude/Longitude inside this class; it holds whatever the caller
        /// assigns.
        /// </summary>
        public float distance { get; set; }
    }
}
