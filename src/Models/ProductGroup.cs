/*
 * Holds one product group entry as two settable strings.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class ProductGroup : ObservableObject

    {
        public string strprdgrpcd { get; set; }
        public string strprdgrpnm { get; set; }
    }
}
