/*
 * Checks the main dashboard's unit tiles: a unit with a landing page, a unit shown as a web
 * dashboard, and a unit the dealer is not authorized for. It also checks the landing tiles when
 * offline and the home icon.
 */
using DeviceHost;
using DorleDex.ViewModels;
using DorleDex.Views;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class DashboardTests : AppTest
    {
        [Fact]
        public async Task AUnitTileOpensItsLandingPageWhoseDashboardIsThatUnits()
        {
            await StartLoggedIn();

            Tap("Illumination - Projects");

            Assert.IsType<LuminariesLandingPage>(Current);
            // The Projects tile selects unit code 002, and that code then appears in the dashboard
            // address with the customer number.
            Assert.Equal("002", App.SelectedBuCode);

            Tap("Dashboard");

            var webView = Named<WebView>("DashboardWebView");
            Assert.EndsWith("/DealerDashboard/002/C1001", ((UrlWebViewSource)webView.Source).Url);
        }

        [Fact]
        public async Task AWebUnitTileOpensTheUnitsWebDashboardForTheDealer()
        {
            await StartLoggedIn();

            Tap("Consumer Products");

            var page = Assert.IsType<WebViewPage>(Current);
            var viewModel = (WebViewPageViewModel)page.BindingContext;
            var webView = Named<WebView>("DashboardWebView");
            string url = ((UrlWebViewSource)webView.Source).Url;
            Assert.EndsWith("/DealerDashboard/004/C1001", url);
            // The activity indicator stays visible until the web view reports the page as
            // navigated.
            Assert.True(viewModel.IsActivityIndicatorVisible);
            // Fetches the dashboard page straight from the CRM service to check what it contains.
            string html = await new HttpClient().GetStringAsync(url);
            Assert.Contains("<h1>Consumer Products</h1>", html);
            Assert.Contains("Sharma Electricals", html);

            // Raises the navigated event by hand, since nothing loads the page in the web view.
            webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, webView.Source, url, WebNavigationResult.Success));

            Assert.False(viewModel.IsActivityIndicatorVisible);
        }

        [Fact]
        public async Task ATileOfAUnitTheDealerLacksIsRefused()
        {
            await StartLoggedIn();

            // Solar is not among the dealer's units, so the tile raises an alert and no page
            // opens.
            Tap("Solar");

            Assert.Equal("Authorization Error: You are not authorized to enter", Phone.Alerts.Single());
            Assert.IsType<MainDashboardPage>(Current);
        }

        [Fact]
        public async Task OfflineTheLandingTilesShowTheNetworkAlert()
        {
            await StartLoggedIn();
            Tap("Illumination - Supply");
            // Connectivity goes off after the landing page opens, so each of the three tiles meets
            // the network check.
            CrossConnectivity.Current.IsConnected = false;

            Tap("Dashboard");
            Tap("Complaint Registration");
            Tap("Reports");

            Assert.Equal(3, Phone.Alerts.Count(x => x.StartsWith("Network Error")));
            Assert.IsType<LuminariesLandingPage>(Current);
            // None of the three tiles pushed a modal page.
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public async Task HomeGoesBackToTheDashboard()
        {
            await StartLoggedIn();
            Tap("Illumination - Supply");
            Tap("Reports");

            Tap("HomeIcon");

            WaitForPage<MainDashboardPage>();
        }
    }
}
