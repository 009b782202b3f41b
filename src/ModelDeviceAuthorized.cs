namespace CyviMex
{
    /// <summary>
    /// Result of a device authorization check for one employee.
    /// </summary>
    class ModelDeviceAuthorized
    {
        public string Code { get; set; }
        public string CodeDescription { get; set; }
        public string EmployeeNo { get; set; }

    }
}
