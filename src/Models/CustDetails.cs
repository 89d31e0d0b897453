/*
 * Holds one customer entry as two settable strings, strcustcd and strcustnm.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class CustDetails : ObservableObject

    {
        public string strcustcd { get; set; }
        public string strcustnm { get; set; }
    }
}
