/*
 * Holds a status code, detail and title as three strings.
 */
namespace CyviMex.Models
{
    class InstallReturnUpdate
    {
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }
    }
}
