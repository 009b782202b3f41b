/*
 * Holds a status code, detail text and title, all as strings.
 */
namespace CyviMex.Models
{
    class CloseCarInspection
    {
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }
    }
}
