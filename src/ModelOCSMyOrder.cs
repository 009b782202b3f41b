namespace CyviMex
{
    /// <summary>
    /// One order row; every field is a string, including counts and dates, so parse before
    /// comparing.
    /// </summary>
    public class ModelOCSMyOrder
    {
        public string ProvinceSource { get; set; }
        public string ProvinceDestination { get; set; }
        public string CustomerName { get; set; }
        public string RequestNo { get; set; }
        public string AccountNo { get; set; }
        public string WorkStatusOCS { get; set; }
        public string WorkStatusRO3 { get; set; }
        public string RemarkOCS { get; set; }
        public string RemarkBCS { get; set; }
        public string RemarkRO3 { get; set; }
        public string CountPending { get; set; }
        public string PaidDate { get; set; }
        public string Address { get; set; }
        public string Package { get; set; }
        public string Promotion { get; set; }
        public string DSLAM { get; set; }
        public string SlotPort { get; set; }
        public string SP { get; set; }
        public string DP { get; set; }
        public string Appointment { get; set; }

    }
}
