/*
 * Checks which page the app opens on: the login page with nothing saved, or the dashboard inside a
 * navigation page with a saved login. In the second case the user and unit details are also loaded
 * into the global resources.
 */
using DeviceHost;
using DorleDex.Helpers;
using DorleDex.Views;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void WithNothingSavedTheLoginPageOpens()
        {
            var app = Phone.Start();

            Assert.IsType<LoginPage>(app.MainPage);
        }

        [Fact]
        public async Task WithASavedValidLoginTheDashboardOpens()
        {
            var app = await StartLoggedIn();

            var navigationPage = Assert.IsType<NavigationPage>(app.MainPage);
            Assert.IsType<MainDashboardPage>(navigationPage.RootPage);
            Assert.Equal("Sharma Electricals", GlobalResources.Current.LoggedInUserDetails.strcustname);
            Assert.Equal("001,002,004,006", GlobalResources.Current.BUDetails.strdvsncd);
        }
    }
}
