/*
 * Holds one field team: location, work type, vehicle plate, closed and run totals, float
 * coordinates and its member list.
 */
using System.Collections.Generic;

namespace CyviMex.Models
{
    public class ModelTPCTeam
    {
        public string TeamCode { get; set; }
        public string Province { get; set; }
        public string ZoneName { get; set; }
        public string WorkType { get; set; }
        public string LicensePlate { get; set; }
        public int TotalClosed { get; set; }
        public int TotalRun { get; set; }
        public float lat { get; set; }
        public float lng { get; set; }
        /// <summary>
        /// Null unless assigned, since the class never creates the list itself.
        /// </summary>
        public List<ModelTpcTeamMember> empMembers { get; set; }
    }
}
