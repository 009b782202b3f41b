namespace CyviMex.Models
{
    /// <summary>
    /// One contact person of an account.
    /// </summary>
    class ModelCustomerInfoContact
    {
        public string ContactName { get; set; }
        public string ContactTel { get; set; }
        public string ContactEmail { get; set; }
        public string ContactType { get; set; }
    }
}
