/*
 * Row type returned by the complaint search. It serves the result list, a single complaint's
 * detail and its status-history entries. All values are strings, dates included.
 */
namespace DorleDex.Models
{
    public class clsSearchReportD
    {
        /// <summary>
        /// SearchReportsPageViewModel passes this value to both detail lookups, so it must be set
        /// on any row the user can tap.
        /// </summary>
        public string complaint_code { get; set; }
        public string cust_nm { get; set; }
        public string bccd_id { get; set; }
        public string bccd_nm { get; set; }
        public string address { get; set; }
        public string problem { get; set; }
        public string pg_nm { get; set; }
        public string itm_nm { get; set; }
        public string defective_qty { get; set; }
        public string update_date { get; set; }
        public string history_remark { get; set; }
        public string active_date { get; set; }
        public string status { get; set; }
        public string mobile_no { get; set; }
        public string calling_no { get; set; }
        public string home_phone { get; set; }
        public string office_phone { get; set; }
        public string email_addr { get; set; }
        public string pin_code { get; set; }
        public string activestatus { get; set; } 
        public string cust_id { get; set; }
    }
}
