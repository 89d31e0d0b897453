/*
 * Drives the login page, which binds LoginId, Password and IsMandatory and runs LoginCommand. That
 * command checks that both fields are filled and that the device is online, then calls
 * WebService.LoginAsync and, on success, fetches the business units. A good login is stored in
 * GlobalResources.Current and saved through Settings before MainPage is replaced with the
 * dashboard, so the dashboard starts with that state already set. Failures reach the page only
 * through the DisplayErrorMessage and NetworkErrorReceived events; if the page does not subscribe,
 * the user sees nothing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DorleDex.Helpers;
using DorleDex.Models;
using DorleDex.Views;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    /// <summary>
    /// Logs the dealer in, saves the login and the dealer's business units, and opens the
    /// dashboard.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// variable to maintain the Navigation stack
        /// </summary>
        public INavigation VmNavigation;

        private string _LoginId;
        public string LoginId
        {
            get => _LoginId;
            set => SetProperty(ref _LoginId, value);
        }

        private string _Password;
        public string Password
        {
            get => _Password;
            set => SetProperty(ref _Password, value);
        }

        /// <summary>
        /// Set when the user id or the password is missing; the placeholders turn red.
        /// </summary>
        private bool _IsMandatory;
        public bool IsMandatory
        {
            get => _IsMandatory;
            set => SetProperty(ref _IsMandatory, value);
        }

        public string LoginIdPlaceHolderMsg => "User ID";

        public string PasswordPlaceholderMsg => "Password";

        /// <summary>
        /// Lets the page react to the return key; with no subscriber it does nothing.
        /// </summary>
        public ICommand NextCommand => new Command(() => ReturnKeyClicked?.Invoke());

        /// <summary>
        /// A new Command is created each time a binding reads this property.
        /// </summary>
        public ICommand LoginCommand => new Command(async () => await LoginAsync());

        public async Task LoginAsync()
        {
            // A null or empty field sets the flag and stops the login. The next attempt with both
            // fields filled clears the flag, which turns the placeholders back from red.
            IsMandatory = string.IsNullOrEmpty(LoginId) || string.IsNullOrEmpty(Password);
            if (IsMandatory)
            {
                return;
            }
            // Checked before any request, so an offline device gets the network event instead of a
            // failed call.
            if (!CrossConnectivity.Current.IsConnected)
            {
                NetworkErrorReceived?.Invoke();
                return;
            }

            LoginDetails loginDetails = await WebService.LoginAsync(LoginId, Password);
            // Both codes must be the text "0"; for example, strerrmsg "0" with strerrmsg2 "1" is
            // still a failure and goes to the else branch.
            if (loginDetails.strerrmsg == "0" && loginDetails.strerrmsg2 == "0")
            {
                GlobalResources.Current.LoggedInUserDetails = loginDetails;
                // The login is held in memory before this call, but nothing is saved until the
                // unit list arrives, so a failure here leaves no saved login for the next start.
                GlobalResources.Current.BUDetails = await WebService.GetBUList(loginDetails.strcustno);
                Settings.SaveLoginDetails(loginDetails);
                Settings.SaveBUDetails(GlobalResources.Current.BUDetails);

                // Replacing MainPage touches the UI, so it is posted to the main thread. The
                // dashboard becomes the new root, and the login page drops out of the navigation
                // stack.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = new NavigationPage(new MainDashboardPage()) { BarTextColor = Color.White };
                });
            }
            else
            {
                // The service's own message is shown whenever it sends one; only a null strerrmsg
                // falls back to the fixed text.
                DisplayErrorMessage?.Invoke(loginDetails.strerrmsg ?? "Unable to reach the server. Please try again later");
            }
        }

        /// <summary>
        /// Each event is raised with ?., so an event with no subscriber is skipped without error.
        /// </summary>
        public event DisplayErrorMessageAction DisplayErrorMessage;
        public delegate void DisplayErrorMessageAction(string message);

        public event ReturnKeyAction ReturnKeyClicked;
        public delegate void ReturnKeyAction();

        public event NetworkAction NetworkErrorReceived;
        public delegate void NetworkAction();
    }
}
