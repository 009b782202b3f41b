namespace CyviMex
{
    /// <summary>
    /// Last round row, with the user's permission for it.
    /// </summary>
    class AVSRoundLastRow
    {
        public string UserPermission { get; set; }
        public int RoundID { get; set; }
        public string TermsNo { get; set; } 
        public string RoundYear { get; set; } 


    }
}
