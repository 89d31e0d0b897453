/*
 * Flat record of string properties plus two byte arrays, with no behavior. Every value, including
 * ordered_qty and def_qty, is held as text, so any parsing or range check falls to the code that
 * fills or reads it.
 */
namespace DorleDex.Models
{
    public class clsDADEcomplaintdtl
    {
        public string prop_no { get; set; }
        public string sr_no { get; set; }
        public string bu_cd { get; set; }
        public string branch_cd { get; set; }
        public string cust_cd { get; set; }
        public string cust_type { get; set; }
        public string cont_person { get; set; }
        public string contact_no { get; set; }
        public string end_cust_alt_cont_no { get; set; }
        public string alt_cont_nm { get; set; }
        public string alt_cont_person_nm { get; set; }
        public string alt_cont_no { get; set; }
        public string comp_loc { get; set; }
        public string state { get; set; }
        public string city { get; set; }
        public string site_addr { get; set; }
        public string site_pin_code { get; set; }
        public string diq_pg_cd { get; set; }
        public string item_cd { get; set; }
        public string nature_comp { get; set; }
        public string ncremark { get; set; }
        public string ordered_qty { get; set; }
        public string def_qty { get; set; }
        public string complaint_type { get; set; }
        public string warranty { get; set; }
        public string warranty_yrs { get; set; }
        public string last_upd_by { get; set; }
        public string created_by { get; set; }
        public string file_nm { get; set; }
        public string photo_nm { get; set; }
        /// <summary>
        /// Raw attachment bytes sit next to their names in file_nm and photo_nm; nothing here keeps
        /// the pairs consistent or limits their size.
        /// </summary>
        public byte[] fileUpload { get; set; }
        public byte[] photoUpload { get; set; }
        /// <summary>
        /// A member of the same name also appears in clsDASendSMS.
        /// </summary>
        public string ref_comp_no { get; set; }


    }
}
