using Xamarin.Forms;

namespace DorleDex.Controls
{
    /// <summary>
    /// The app's own Entry, so that each platform can give it its own renderer.
    /// </summary>
    public class EntryControl : Entry
    {
    }
}
