/*
 * Holds one employee's attendance and leave summary for a year: leave used against quotas,
 * lateness and absence counts, and a lateness quota balance. It also holds daily clock-in and
 * clock-out details and overtime totals per rate. Leave and lateness values are floats, so
 * fractional values fit, but clock times, work hours and overtime sums are strings that need
 * parsing.
 */
namespace CyviMex.Models
{
    public class ModelJPM
    {
        public string employeeNo { get; set; }
        public float usedSick { get; set; }
        public float quotaSick { get; set; }
        public float usedBusiness { get; set; }
        public float quotaBusiness { get; set; }
        public float usedRelax { get; set; }
        /// <summary>
        /// usedOTH is an int, unlike the other leave counters, so it holds no fractions.
        /// </summary>
        public int usedOTH { get; set; }
        public string employeeName { get; set; }
        public string Joined_date { get; set; }
        public float count_late { get; set; }
        public float count_leave_before_time { get; set; }
        public float count_absence { get; set; }
        public float sum_late { get; set; }
        public float sum_leave_before_time { get; set; }
        public float quota_late { get; set; }
        /// <summary>
        /// quota_use and quota_balance are stored values and are not derived from quota_late inside
        /// this class.
        /// </summary>
        public float quota_use { get; set; }
        public float quota_balance { get; set; }
        public int year { get; set; }
        public string last_update { get; set; }
        public string time_in { get; set; }
        public string location_time_in { get; set; }
        public string time_in_source { get; set; }
        public string time_leave { get; set; }
        public string location_time_out { get; set; }
        public string time_out_source { get; set; }
        public string startworktime { get; set; }
        public string getoffworktime { get; set; }
        public string workday_type { get; set; }
        public string normal_hours { get; set; }
        public string status_ot { get; set; }
        public string sumhour_otspecial { get; set; }
        public string sumrate_1 { get; set; }
        public string sumrate_1_5 { get; set; }
        public string sumrate_2 { get; set; }
        public string sumrate_3 { get; set; }
        public string sumrate_otspecial { get; set; }
        public string percentot { get; set; }
        public int code { get; set; }
    }
}
