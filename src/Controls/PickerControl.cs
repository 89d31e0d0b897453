using Xamarin.Forms;

namespace DorleDex.Controls
{
    /// <summary>
    /// The app's own Picker, so that each platform can give it its own renderer.
    /// </summary>
    public class PickerControl : Picker
    {
    }
}
