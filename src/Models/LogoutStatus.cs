/*
 * Carries a single status code string, with a lowercase property name.
 */
namespace CyviMex.Models
{
    public class LogoutStatus
    {
        public string statusCode { get; set; }
    }
}
