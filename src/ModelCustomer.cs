namespace CyviMex
{
    /// <summary>
    /// One subscriber lookup result; StatusCode and StatusDetail carry the outcome, and the rest
    /// may be empty when it fails.
    /// </summary>
    public class ModelCustomer
    {
        public int ID { get; set; }
        /// <summary>
        /// Number of matches the lookup found; callers can use it to tell no match from one or
        /// many.
        /// </summary>
        public int CountResult { get; set; }
        public string powerOlt { get; set; }

        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }

        public string AccountNo { get; set; }
        public string RequestNo { get; set; }
        public string Dummy { get; set; }
        public string AccountName { get; set; }
        public string Location { get; set; }
        public string Dslam { get; set; }
        public string Model { get; set; }
        public string Module { get; set; }
        public string GPON { get; set; }
        public string SubRack { get; set; }
        public string Slot { get; set; }
        public string SubRackSlot { get; set; }
        public string DSP { get; set; }
        public string Port { get; set; }
        public string Pin { get; set; }
        public string IP { get; set; }
        public string UserName { get; set; }
        public string Address { get; set; }
        public string Province { get; set; }
        public string CustomerStatus { get; set; }
        public string NIS { get; set; }
        public string DW { get; set; }
        public string ADSLProfile { get; set; }
        public string TrafficTable { get; set; }
        public string RouterBrand { get; set; }
        public string RouterSN { get; set; }
        public string RouterModel { get; set; }
        public string RouterSoftwareVer { get; set; }
        public string RouterMAC { get; set; }
        public string RouterEthernetPort { get; set; }
        public string RouterVoicePort { get; set; }
        public string NewFirmwareV { get; set; }
        public string NewFirmwareV5 { get; set; }
        public string FirmwareGPON { get; set; }
        
        /// <summary>
        /// Display labels that pair with the firmware version fields above.
        /// </summary>
        public string NewFirmwareVLabel { get; set; }
        public string NewFirmwareV5Label { get; set; }
        public string FirmwareGPONLabel { get; set; }

        public string BBMemberApp { get; set; }
        public string NoBill { get; set; }
        public string Monomax { get; set; }
        public string IsFTTX { get; set; }
        public string IsFTTXText { get; set; }
        public string CustomerRef { get; set; }
        public string CustomerType { get; set; }
        public string Package { get; set; }
        public string Promotion { get; set; }
        public string PackageAmount { get; set; }
        public string Debt { get; set; }
        public string Cycle { get; set; }
        public string PaymentMethod { get; set; }
        public string Insurance { get; set; }
        public string Mobile { get; set; }
        public string Tel { get; set; }
        public string PISDate { get; set; }
        public string MemberPeriod { get; set; }
        public string PrePayment { get; set; }
        public string AddressContact { get; set; }
        public string AddressBill { get; set; }
        public string AddressInstall { get; set; }
        public string AddressTaxInvoice { get; set; }
        public string AddressIDCard { get; set; }
        public string Status { get; set; }
    }
}
