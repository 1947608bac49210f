namespace BraleMex.Classes.Objects
{
    /// <summary>
    /// One prepaid card as it is printed: built by Utils.CreatePrepaidObject and read by the
    /// thermal and A4 print handlers.
    /// </summary>
    public class PrepaidObject
    {
        public string accountid { get; set; }
        public string account_name { get; set; }
        public string tracenumber { get; set; }
        public string ord { get; set; }
        public string transtime { get; set; }
        public string product_type { get; set; }
        public string serial { get; set; }
        public string code { get; set; }
        public string expdate { get; set; }
        public string price { get; set; }
        public string telco_name { get; set; }
        public string hotline { get; set; }
        public string hotline_company { get; set; }
        public string help_topup { get; set; }
        public string advertisment1 { get; set; }
        public string advertisment2 { get; set; }
        /// <summary>
        /// Full path of the product's image file.
        /// </summary>
        public string image { get; set; }
    }
}
