using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DorleDex.Views;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    /// <summary>
    /// The class has all the operations related to the LuminariesLanding Page.
    /// </summary>
    public class LuminariesLandingPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Variables to maintain State
        /// </summary>
        private bool _isGenerateOTPEnable = true;

        /// <summary>
        /// Variable to bind the Activity indicator
        /// </summary>
        private bool _isActivityIndicatorVisible;

        /// <summary>
        /// variable to display the otp fields & button
        /// </summary>
        private bool _isOTPFieldsVisible;

        /// <summary>
        /// variable to maintain the Navigation stack
        /// </summary>
        public INavigation VMNavigation;

        /// <summary>
        /// Property to Show/Hide Activity Inidcator
        /// </summary>
        public bool IsActivityIndicatorVisible
        {
            get => _isActivityIndicatorVisible;
            set => SetProperty(ref _isActivityIndicatorVisible, value);
        }

        /// <summary>
        /// Property to enable disable submit button
        /// </summary>
        public bool IsGenerateOTPEnable
        {
            get => _isGenerateOTPEnable;
            set => SetProperty(ref _isGenerateOTPEnable, value);
        }

        /// <summary>
        /// Property to show OTP and verify button 
        /// </summary>
        public bool IsOTPFieldsVisible
        {
            get => _isOTPFieldsVisible;
            set => SetProperty(ref _isOTPFieldsVisible, value);
        }

        /// <summary>
        /// Property to attach Command to the Generate OTP button
        /// </summary>
        public ICommand GenerateOtpCommand => new Command(GenerateOTPAsync);

        /// <summary>
        /// Property to attach Command to the Verify OTP button
        /// </summary>
        public ICommand VerifyOtpCommand => new Command(async () => await VerifyOTPAsync());

        /// <summary>
        /// Property to attach Command to the DashBoard button
        /// </summary>
        public ICommand GoToDashBoardCommand => new Command(async () => await GoToDashBoard());

        /// <summary>
        /// Property to attach Command to the Reports button
        /// </summary>
        public ICommand GoToReportsCommand => new Command(async () => await GoToSearchReports());

        /// <summary>
        /// The Constructor for the LuminariesLandingPageViewModel
        /// </summary>
        public LuminariesLandingPageViewModel()
        {
            //Do Nothing
        }

        /// <summary>
        /// to make the Verify OTP button and input field visible
        /// to make the Generate OTP button invisible
        /// </summary>
        public void GenerateOTPAsync()
        {
            // Only switches the page into its code-entry state; no request is made here, and
            // VerifyOTPAsync switches it back.
            IsGenerateOTPEnable = false;
            IsOTPFieldsVisible = true;
        }

        /// <summary>
        /// To navigate to  Luminaries CRM Form & SMS function
        /// </summary>
        /// <returns></returns>
        public async Task VerifyOTPAsync()
        {
            // Without a connection nothing is pushed and only NetworkErrorReceived fires, so the
            // page must subscribe to show any message.
            if (CrossConnectivity.Current.IsConnected)
            {
                // VMNavigation must be set by the page before any command runs. The loading popup
                // goes on first and is popped last, after the form page is pushed and the state
                // reset.
                await VMNavigation.PushPopupAsync(new LoadingScreen());
                await VMNavigation.PushAsync(new LUMCRMFormPage());
                // Reset here so that, on returning from the form, the Generate OTP button shows
                // again and the code fields are hidden.
                IsGenerateOTPEnable = true;
                IsOTPFieldsVisible = false;
                await VMNavigation.PopPopupAsync();
            }
            else
            {
                NetworkErrorReceived?.Invoke();
            }

        }
        /// <summary>
        /// To navigate to  webview dashboard
        /// </summary>
        /// <returns></returns>
        public async Task GoToDashBoard()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // App.SelectedBuCode is set by MainDashboardViewModel when a lighting or solar
                // unit is opened, and is only read here when this command runs.
                await VMNavigation.PushAsync(new WebViewPage(App.SelectedBuCode));
            }
            else
            {
                NetworkErrorReceived?.Invoke();
            }
        }

        /// <summary>
        /// To navigate to  search reports page
        /// </summary>
        /// <returns></returns>
        public async Task GoToSearchReports()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await VMNavigation.PushAsync(new SearchReportsPage());

            }
            else
            {
                NetworkErrorReceived?.Invoke();
            }
        }

        /// <summary>
        /// The Event will be triggered when an exception occures.
        /// </summary>
        public event NextworkAction NetworkErrorReceived;

        /// <summary>
        /// The ContentPage can show the Notification based on the event.
        /// </summary>
        public delegate void NextworkAction();
    }
}
