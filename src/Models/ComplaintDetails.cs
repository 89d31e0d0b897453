/*
 * Plain container of seven string properties with no logic; even strVisitHH and strVisitMM are
 * kept as text, not numbers.
 */
namespace DorleDex.Models
{
    public class ComplaintDetails
    {
        public string strCustId { get; set; }
        public string strCallType { get; set; }
        public string strVisitPref { get; set; }
        public string strDealerName { get; set; }
        public string strDealerNo { get; set; }
        public string strVisitHH { get; set; }
        public string strVisitMM { get; set; }
    }
}
