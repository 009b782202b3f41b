/*
 * Holds one team member's employee number, name, picture URL and owner type.
 */
namespace CyviMex.Models
{
    public class ModelTpcTeamMember
    {
        public string EmployeeNo { get; set; }
        public string EmployeeName { get; set; }
        public string picUrl { get; set; }
        public string OwnerType { get; set; }
    }
}
