/*
 * Two string properties; nothing here splits, checks or pairs them.
 */
namespace DorleDex.Models
{
    public class clsDEGetBUList
    {
        public string strdvsncd { get; set; }
        public string strlinknm { get; set; }
    }
}
