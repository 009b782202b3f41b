namespace CyviMex.Models
{
    /// <summary>
    /// One ticket with its customer and port, from getFaultCustDetail.php. APPOINT_START/END are
    /// "false" when there is no appointment; UserTime is minutes since the ticket was opened.
    /// </summary>
    public class FaultItemDetail
    {
        public string TicketNo { get; set; }
        public string CONTACT_NAME { get; set; }
        public string CONTACT_TEL { get; set; }
        public string PROVINCE { get; set; }
        public string SYMPTOM_DETAIL { get; set; }
        public string OPEN_DTM { get; set; }
        public string LAST_WG { get; set; }
        public string RECEIVE { get; set; }
        public string TeamCode { get; set; }
        public string APPOINT_START { get; set; }
        public string APPOINT_END { get; set; }
        public string PROCESS { get; set; }
        public string ACCOUNT_NUM { get; set; }
        public string account_name { get; set; }
        public string IP { get; set; }
        public string slot { get; set; }
        public string sRack { get; set; }
        public string PORT { get; set; }
        public string ADSL { get; set; }
        public string TRAFFIC { get; set; }
        public string DummyNo { get; set; }
        public string CUSR_NAME { get; set; }
        public string CUST_TYPE { get; set; }
        public string MOBILE { get; set; }
        public string PACKAGE_NAME { get; set; }
        public string LOCATION_CODE { get; set; }
        public string DOWN_EQUIP { get; set; }
        public string DROP_WIRE { get; set; }
        public string custAddress { get; set; }
        public int IsFTTx { get; set; }
        public int UserTime { get; set; }
    }
}
