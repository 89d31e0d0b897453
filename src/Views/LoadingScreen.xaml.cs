/*
 * Modal popup with an activity indicator that background taps and the back button cannot close.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DorleDex.Views
{
    public partial class LoadingScreen : PopupPage {
        public LoadingScreen() {
            InitializeComponent();

            CloseWhenBackgroundIsClicked = false;

            if (Device.RuntimePlatform == Device.iOS) {
                ActivityIndicatorCtrl.Color = Xamarin.Forms.Color.White;
            }
        }

        protected override bool OnBackButtonPressed() {
            // True marks the press handled, so the popup stays open.
            return true;
        }
    }
}
