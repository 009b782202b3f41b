/*
 * Holds one installation request: customer contact, appointment, network and package text, plus
 * numeric distance, coordinates and a day difference. Appointment date and time, start time and
 * end time stay strings. Lat and Lng are floats, unlike the string coordinates in
 * InstallItemDetail.
 */
namespace CyviMex.Models
{
    class InstallItem
    {
        public string Dummy { get; set; }
        public string RequestNo { get; set; }
        public string CustName { get; set; }
        public string CustTelNo { get; set; }
        public string CustAppointDate { get; set; }
        public string CustAppointTime { get; set; }
        public string DSLAM { get; set; }
        public string Package { get; set; }
        public float distance { get; set; }
        public int IsFTTx { get; set; }
        public int DateDiff { get; set; }
        public float Lat { get; set; }
        public float Lng { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }
        public string TeamCode { get; set; }
        public string SubPaid { get; set; }
    }
}
