using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DorleDex.Helpers;
using DorleDex.Views;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    /// <summary>
    /// This View Model Class contains the methods to define operations of Dashboard  Page
    /// </summary>
    public class MainDashboardViewModel : BaseViewModel
    {
        /// <summary>
        /// variable to maintain the Navigation stack
        /// </summary>
        public INavigation VmNavigation;

        /// <summary>
        /// containes the BU Codes
        /// </summary>
        private List<string> BUCodes = new List<string>();

        /// <summary>
        /// containes the BU Names
        /// </summary>
        private List<string> BUNames = new List<string>();

        /// <summary>
        /// Constructor for MainDashboardViewModel
        /// </summary>
        public MainDashboardViewModel()
        {
            // Both strings are comma-separated and paired by position. For example, strdvsncd
            // "a,b" and strlinknm "X,Y" map "Y" to "b". Both must be non-null and keep the same
            // count and order.
            BUCodes = GlobalResources.Current.BUDetails.strdvsncd.Split(',').ToList();
            BUNames = GlobalResources.Current.BUDetails.strlinknm.Split(',').ToList();
        }

        /// <summary>
        /// Containes string data type variable and is bind to the UI
        /// </summary>
        private string _LoginId;
        public string LoginId
        {
            get => _LoginId;
            set => SetProperty(ref _LoginId, value);
        }

        /// <summary>
        /// Containes string data type variable and is bind to the UI
        /// </summary>
        private string _Password;
        public string Password
        {
            get => _Password;
            set => SetProperty(ref _Password, value);
        }

        public ICommand BUSelectedCommand => new Command<string>(SelectBuAsync);
        public ICommand ForgotPasswordCommand => new Command(ForgotPasswordAsync);
        public ICommand LogoutCommand => new Command(async () => await LogOutAsync());

        /// <summary>
        /// used to manage the navigation based on the BU selected
        /// </summary>
        /// <param name="selectedBUName"></param>
        public async void SelectBuAsync(string selectedBUName)
        {
            // The case label decides which page opens, and the Contains check decides whether this
            // dealer may open it. Labels must match strlinknm names exactly, and any unlisted name
            // does nothing.
            switch (selectedBUName)
            {
                case "Illumination - Supply":
                    if (BUNames.Contains(selectedBUName))
                    {
                        // The code is stored after the push. LuminariesLandingPageViewModel reads
                        // it only when its dashboard command runs, so this order is in time.
                        await VmNavigation.PushAsync(new LuminariesLandingPage());
                        App.SelectedBuCode = BUCodes[BUNames.IndexOf(selectedBUName)];
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
                case "Illumination - Projects":
                    if (BUNames.Contains(selectedBUName))
                    {
                        await VmNavigation.PushAsync(new LuminariesLandingPage());
                        App.SelectedBuCode = BUCodes[BUNames.IndexOf(selectedBUName)];
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
                case "Solar":
                    if (BUNames.Contains(selectedBUName))
                    {
                        await VmNavigation.PushAsync(new LuminariesLandingPage());
                        App.SelectedBuCode = BUCodes[BUNames.IndexOf(selectedBUName)];
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
                case "Consumer Products":
                    if (BUNames.Contains(selectedBUName))
                    {
                        // Web view units pass their code directly and leave App.SelectedBuCode at
                        // its previous value.
                        await VmNavigation.PushAsync(new WebViewPage(BUCodes[BUNames.IndexOf(selectedBUName)]));
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
                case "Consumer Care":
                    if (BUNames.Contains(selectedBUName))
                    {
                        await VmNavigation.PushAsync(new WebViewPage(BUCodes[BUNames.IndexOf(selectedBUName)]));
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
                case "Mordern Retail":
                    if (BUNames.Contains(selectedBUName))
                    {
                        await VmNavigation.PushAsync(new WebViewPage(BUCodes[BUNames.IndexOf(selectedBUName)]));
                    }
                    else
                    {
                        ShowNotAuthorizedMsg();
                    }
                    break;
            }

        }

        /// <summary>
        /// Forgot password action, currently does nothing
        /// </summary>
        public void ForgotPasswordAsync()
        {
        }

        /// <summary>
        /// To navigate to  login page
        /// </summary>
        public async Task LogOutAsync()
        {
            // Only "Yes" returns true; "No" keeps the session and the current page.
            var retValue = await Application.Current.MainPage.DisplayAlert("Logout", "Are you sure you want to Logout?", "Yes", "No");

            if (retValue)
            {
                // The stored login is cleared before the main page is replaced.
                Settings.LogoutUser();

                // Navigate to the login page after logging out
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = new LoginPage();
                });
            }
        }

        /// <summary>
        /// throw an event to display the error message
        /// </summary>
        public void ShowNotAuthorizedMsg()
        {
            // Does nothing if the page has not subscribed to DisplayErrorMessage.
            DisplayErrorMessage?.Invoke();
        }

        /// <summary>
        /// The Event will be triggered when an exception occures.
        /// </summary>
        public event DisplayErrorMessageAction DisplayErrorMessage;

        /// <summary>
        /// The ContentPage can show the Notification based on the event.
        /// </summary>
        public delegate void DisplayErrorMessageAction();
    }
}
