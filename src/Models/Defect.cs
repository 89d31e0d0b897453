/*
 * Holds one defect entry as two strings plus a selection flag.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class Defect : ObservableObject

    {
        bool isSelected;
        /// <summary>
        /// Only IsSelected assigns through the base SetProperty; strdefectid and strdefectnm are
        /// plain auto-properties that bypass it.
        /// </summary>
        public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }
        public string strdefectid { get; set; }
        public string strdefectnm { get; set; }
    }
}
