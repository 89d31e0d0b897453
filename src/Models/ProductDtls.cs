/*
 * A data carrier with no logic and no validation: each of its 28 properties is a string that
 * starts as null, so numbers, flags and ids are all carried as text, and any property left unset
 * stays null.
 */
namespace DorleDex.Models
{
    /// <summary>
    /// One product of a complaint as InsertProductDtls sends it.
    /// </summary>
    public class ProductDtls
    {
        public string strCompId { get; set; }
        public string strBUId { get; set; }
        public string strPGId { get; set; }
        public string strPTId { get; set; }
        public string strModelID { get; set; }
        public string strProb { get; set; }
        public string strRef { get; set; }
        public string strcounter { get; set; }
        /// <summary>
        /// The three service properties are separate strings rather than one choice, so nothing
        /// here stops more than one of them from being set.
        /// </summary>
        public string strHomeService { get; set; }
        public string strWorkShopService { get; set; }
        public string strDealerService { get; set; }
        public string strSource { get; set; }
        public string strCallType { get; set; }
        public string strCallInCityOutCity { get; set; }
        public string strLoginID { get; set; }
        public string strTempcd { get; set; }
        public string strprimaryID { get; set; }
        public string strUpdBy { get; set; }
        /// <summary>
        /// Quantities are text here, as in ProductDetails, so a value can be copied across without
        /// parsing.
        /// </summary>
        public string strdefqty { get; set; }
        public string strrepairedqty { get; set; }
        public string strproposalid { get; set; }
        public string strdefremark { get; set; }
        public string strwarranty { get; set; }
        public string strbrcode { get; set; }
        public string strIP { get; set; }
        public string strBccdID { get; set; }
        public string strProductSrno { get; set; }
        public string strAreaID { get; set; }
    }
}
