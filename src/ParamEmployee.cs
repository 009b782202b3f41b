using System;

namespace CyviMex
{
    class ParamEmployee
    {
        public string EmployeeNo { get; set; }
        public string TFName { get; set; }
        public string TLName { get; set; }
        public string DivisionName { get; set; }
        public string SectionName { get; set; }
        public string WorkPlace { get; set; }
        public string Position { get; set; }
        public string Contact2 { get; set; }
        public string Contact1 { get; set; }
        public string Email { get; set; }
        public string ClusterID { get; set; }
        public string ThaiName { get; set; }


        /// <summary>
        /// Write-only; read the decoded bytes through Image instead.
        /// </summary>
        public string ImageBase64 { private get; set; }
     
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        

        public byte[] Image
        {
            get
            {
                // Both null and empty give null. Input that is not Base64 throws FormatException.
                return ImageBase64 != "" && ImageBase64 != null
                    ? Convert.FromBase64String(ImageBase64)
                    : null;
            }
        }
    }
}
