/*
 * Each test gets a fresh dealer CRM service on a loopback port, a phone host pointed at it, and an
 * empty temporary settings folder. DisposeAsync stops the service and deletes the folder. Tests
 * drive the current page through the helpers and use WaitUntil to poll for work the app finishes
 * asynchronously.
 */
using DealerCrmService;
using DeviceHost;
using DorleDex;
using DorleDex.Helpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorleDex.Tests
{
    /// <summary>
    /// Each test runs the app on the phone stand-in against its own dealer CRM stand-in, on a free
    /// loopback port, with its own settings folder.
    /// </summary>
    public abstract class AppTest : IAsyncLifetime
    {
        protected const string DealerId = "DLR1001";
        protected const string DealerPassword = "Sharma@123";

        WebApplication crmService;
        string settingsFolder;

        protected CrmData Crm { get; private set; }

        protected static Page Current => Phone.CurrentPage;

        public async Task InitializeAsync()
        {
            // Port 0 makes the OS pick a free port, and the real address is read from Urls after
            // StartAsync.
            crmService = DealerCrm.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await crmService.StartAsync();
            Crm = crmService.Services.GetRequiredService<CrmData>();
            Phone.SetUp();
            Phone.PointAt(crmService.Urls.First());
            // Queued answers and recorded alerts are static, so anything left by the previous test
            // is cleared.
            Phone.Answers.Clear();
            Phone.Alerts.Clear();
            settingsFolder = Directory.CreateTempSubdirectory("dorledex-settings").FullName;
            CrossSettings.Folder = settingsFolder;
            // Undoes what offline and photo tests set, since these values outlive a test.
            CrossConnectivity.Current.IsConnected = true;
            CrossMedia.Current.PhotoToPick = null;
        }

        public async Task DisposeAsync()
        {
            await crmService.StopAsync();
            Directory.Delete(settingsFolder, true);
        }

        /// <summary>Starts the app with the dealer's login saved, as after an earlier login.</summary>
        protected static async Task<App> StartLoggedIn(string id = DealerId, string password = DealerPassword)
        {
            // Logs in through the web service rather than the login page, then saves the login and
            // its business units, so the app starts past the login page.
            var login = await WebService.LoginAsync(id, password);
            Settings.SaveLoginDetails(login);
            Settings.SaveBUDetails(await WebService.GetBUList(login.strcustno));
            return Phone.Start();
        }

        /// <summary>Waits for what the app does after a tap, on the service's answers.</summary>
        protected static void WaitUntil(Func<bool> condition, string what)
        {
            // Polls every 20 ms and gives up after 10 seconds; a condition that is already true
            // returns at once.
            var deadline = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > deadline)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Each helper acts on whatever page is current at the call, so after a navigation it
        /// addresses the new page.
        /// </summary>
        protected static T Named<T>(string name) where T : Element => Current.FindByName<T>(name);

        protected static void Tap(string text) => Phone.Tap(Current, text);

        protected static void Type(string field, string text) => Phone.Type(Current, field, text);

        protected static void Return(string field) => Phone.Return(Current, field);

        protected static void Pick(string title, string item) => Phone.Pick(Current, title, item);

        protected static void WaitForPage<T>() where T : Page => WaitUntil(() => Current is T, typeof(T).Name);
    }
}
