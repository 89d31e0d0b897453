/*
 * Picks the first page at startup from saved login details. When both error fields of the details
 * read from settings equal "0", the details and the business-unit details go into the shared
 * global resources and a dashboard opens inside a navigation page; otherwise the login page is
 * shown. The class also exposes the platform settings store.
 */
using DorleDex.Views;
using Plugin.Settings;
using Xamarin.Forms;
using Plugin.Settings.Abstractions;
using DorleDex.Models;
using DorleDex.Helpers;

namespace DorleDex
{
    public partial class App : Application
    {
        /// <summary>
        /// Static and writable, so one value is shared by the whole app.
        /// </summary>
        public static string SelectedBuCode = "002";

        public App()
        {
            InitializeComponent();

            LoginDetails loginDetails = Settings.GetLoginDetailsFromSettings();
            // Both checks compare strings, so any value but exactly "0", null included, leads to
            // the login page.
            if(loginDetails.strerrmsg == "0" && loginDetails.strerrmsg2 == "0")
            {
                GlobalResources.Current.LoggedInUserDetails = loginDetails;
                GlobalResources.Current.BUDetails = Settings.GetBUDetailsFromSettings();                

                MainPage = new NavigationPage(new MainDashboardPage()) { BarTextColor = Color.White };
            }
            else
            { 
                MainPage = new LoginPage();
            }
        }

        public static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
