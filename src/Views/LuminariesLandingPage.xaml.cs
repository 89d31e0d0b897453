/*
 * Builds the landing page, creates its view model, hands it this page's navigation and a
 * network-error alert, then binds the page to it.
 */
using DorleDex.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LuminariesLandingPage : ContentPage
	{
        /// <summary>
        /// Static and reassigned by each constructed page, so it refers to the most recently
        /// created page's view model.
        /// </summary>
        public static LuminariesLandingPageViewModel LuminariesLandingPageViewModel;
		public LuminariesLandingPage ()
		{
			InitializeComponent ();
            LuminariesLandingPageViewModel = new LuminariesLandingPageViewModel();
            LuminariesLandingPageViewModel.VMNavigation = Navigation;
            LuminariesLandingPageViewModel.NetworkErrorReceived += LuminariesLandingPageViewModel_NetworkErrorReceived;
            this.BindingContext = LuminariesLandingPageViewModel;
        }

        /// <summary>
        /// The event passes no arguments, so every raise shows the same fixed alert.
        /// </summary>
        private async void LuminariesLandingPageViewModel_NetworkErrorReceived()
        {
            await this.DisplayAlert("Network Error", "You are not connected to the internet. Please try again later", "Ok");
        }
    }
}
