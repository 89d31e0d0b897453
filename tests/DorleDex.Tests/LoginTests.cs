/*
 * Covers login and logout through the login page: Return moving focus, the saved settings, and the
 * stored login opening the dashboard on the next start. It also covers the paths that refuse a
 * login or skip the service call.
 */
using DeviceHost;
using DorleDex.Helpers;
using DorleDex.Views;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class LoginTests : AppTest
    {
        [Fact]
        public void DealerLogsInAndOut()
        {
            Phone.Start();
            // Records whether Return on the User ID field asks the password entry for focus.
            bool passwordAskedForFocus = false;
            Named<Entry>("PasswordEntry").FocusChangeRequested += (sender, e) => passwordAskedForFocus = e.Focus;

            Type("User ID", DealerId);
            Return("User ID");
            Type("Password", DealerPassword);
            Return("Password");
            WaitForPage<MainDashboardPage>();

            Assert.True(passwordAskedForFocus);
            Assert.IsType<NavigationPage>(Application.Current.MainPage);
            // The dashboard's title view shows the logged-in customer's name.
            Assert.Contains(Phone.Descendants(NavigationPage.GetTitleView(Current)).OfType<Label>(), x => x.Text == "Sharma Electricals");
            Assert.Equal("Sharma Electricals", GlobalResources.Current.LoggedInUserDetails.strcustname);
            Assert.Equal("C1001", Settings.GetLoginDetailsFromSettings().strcustno);
            Assert.Equal("Illumination - Supply,Illumination - Projects,Consumer Products,Mordern Retail", Settings.GetBUDetailsFromSettings().strlinknm);
            // A fresh start with the saved login opens straight on the dashboard.
            Assert.IsType<MainDashboardPage>(((NavigationPage)Phone.Start().MainPage).RootPage);

            // The Yes answer confirms the logout prompt; afterwards a fresh start opens on the
            // login page again.
            Phone.Answers.Enqueue("Yes");
            Tap("Logout");

            Assert.Contains("Logout: Are you sure you want to Logout?", Phone.Alerts);
            Assert.IsType<LoginPage>(Application.Current.MainPage);
            Assert.IsType<LoginPage>(Phone.Start().MainPage);
        }

        [Fact]
        public async Task LogoutAnsweredNoStaysOnTheDashboard()
        {
            await StartLoggedIn();

            // With no answer queued, the test expects the prompt to go unconfirmed and the login
            // to stay saved.
            Tap("Logout");

            Assert.IsType<MainDashboardPage>(Current);
            Assert.Equal("C1001", Settings.GetLoginDetailsFromSettings().strcustno);
        }

        [Fact]
        public void WrongPasswordShowsTheServicesMessageAndSavesNothing()
        {
            Phone.Start();

            Type("User ID", DealerId);
            Type("Password", "wrong");
            Tap("Login");
            WaitUntil(() => Phone.Alerts.Count > 0, "the alert");

            Assert.Equal("Login Error: Invalid User ID or Password", Phone.Alerts.Single());

            // A second wrong password brings the same alert; nothing was saved, so the stored
            // customer number stays null.
            Type("Password", DealerPassword + "#1");
            Tap("Login");
            WaitUntil(() => Phone.Alerts.Count > 1, "the second alert");

            Assert.Equal("Login Error: Invalid User ID or Password", Phone.Alerts.Last());
            Assert.IsType<LoginPage>(Application.Current.MainPage);
            Assert.Null(Settings.GetLoginDetailsFromSettings().strcustno);
        }

        [Fact]
        public void AnEmptyFieldIsMarkedMandatoryAndNothingIsCalled()
        {
            Phone.Start();

            // With the password empty, its entry is marked red as mandatory and no login request
            // reaches the service.
            Type("User ID", DealerId);
            Tap("Login");

            Assert.True(LoginPage.loginViewModel.IsMandatory);
            Assert.Equal(Color.Red, Named<Entry>("PasswordEntry").PlaceholderColor);
            Assert.DoesNotContain(Crm.Requests, x => x.Contains("GetDealerExtranetAuth"));
        }

        [Fact]
        public void OfflineShowsTheNetworkAlertAndNothingIsCalled()
        {
            Phone.Start();
            // Offline, the login stops at the network alert before any request is made.
            CrossConnectivity.Current.IsConnected = false;

            Type("User ID", DealerId);
            Type("Password", DealerPassword);
            Tap("Login");

            Assert.Equal("Network Error: You are not connected to the internet. Please try again later", Phone.Alerts.Single());
            Assert.DoesNotContain(Crm.Requests, x => x.Contains("GetDealerExtranetAuth"));
            Assert.IsType<LoginPage>(Application.Current.MainPage);
        }
    }
}
