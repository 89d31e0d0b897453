/*
 * Carries one proposal result as four strings, strerrmsg, strflag, strpropno and strsrno, none of
 * them typed further.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class PropsalIDResult : ObservableObject
    {
        public string strerrmsg { get; set; }
        public string strflag { get; set; }
        public string strpropno { get; set; }
        public string strsrno { get; set; }
    }
}
