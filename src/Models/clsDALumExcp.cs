/*
 * Two-string record pairing party_number with a message; no logic.
 */
namespace DorleDex.Models
{
    public class clsDALumExcp
    {
        public string party_number { get; set; }
        public string message { get; set; }
    }
}
