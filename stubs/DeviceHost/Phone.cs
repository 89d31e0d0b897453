// Stand-in for the phone that runs the app (Android, as the head project would). It sets up
// Xamarin.Forms on this machine, shows every page (IsPlatformEnabled), finishes scroll requests,
// answers alerts and action sheets with the answers queued in Answers (none queued: No / Cancel),
// and shows toasts on the console. It also gives the touches a person makes: tap, type, pick.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DorleDex;
using DorleDex.Interfaces;
using DorleDex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceHost
{
    public static class Phone
    {
        /// <summary>Answers for the next questions: an alert's button text, or an action sheet's choice.</summary>
        public static readonly ConcurrentQueue<string> Answers = new ConcurrentQueue<string>();

        /// <summary>Every alert shown, as "Title: Message".</summary>
        public static readonly ConcurrentQueue<string> Alerts = new ConcurrentQueue<string>();

        public static readonly Toast Toast = new Toast();

        static bool isSetUp;

        public static void SetUp()
        {
            if (isSetUp)
                return;
            isSetUp = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.RegisterSingleton<IToastMessage>(Toast);
            MessagingCenter.Subscribe<Page, AlertArguments>(Toast, Page.AlertSignalName, (page, alert) =>
            {
                Alerts.Enqueue(alert.Title + ": " + alert.Message);
                string answer = alert.Accept != null && Answers.TryDequeue(out var queued) ? queued : alert.Cancel;
                Console.WriteLine($"[alert] {alert.Title}: {alert.Message} -> {answer}");
                alert.SetResult(alert.Accept != null && answer == alert.Accept);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Toast, Page.ActionSheetSignalName, (page, sheet) =>
            {
                string answer = Answers.TryDequeue(out var queued) ? queued : sheet.Cancel;
                Console.WriteLine($"[action sheet] {sheet.Title}: {string.Join(" / ", sheet.Buttons)} -> {answer}");
                sheet.SetResult(answer);
            });
        }

        /// <summary>Points the app at the dealer CRM service, e.g. http://127.0.0.1:5080/.</summary>
        public static void PointAt(string address)
        {
            address = address.TrimEnd('/') + "/";
            WebService.WebServiceURI = address + "CRMDealer/BCCDService_New.svc/";
            WebService.WebServiceURIForImage = address + "TravelServices/TravelService.svc/";
            WebViewPage.WebDashboardURI = address + "DealerDashboard/";
        }

        /// <summary>Starts the app as the head project does, and shows its pages from then on.</summary>
        public static App Start()
        {
            SetUp();
            var app = new App();
            app.DescendantAdded += (sender, e) => Show(e.Element);
            app.ModalPushing += (sender, e) => ShowAll(e.Modal);
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    ShowAll(app.MainPage);
            };
            ShowAll(app.MainPage);
            app.SendStart();
            return app;
        }

        /// <summary>The page in front: the top popup or modal, else the NavigationPage's current page.</summary>
        public static Page CurrentPage
        {
            get
            {
                var app = Application.Current;
                var modals = app.MainPage.Navigation.ModalStack;
                if (modals.Count > 0)
                    return modals[modals.Count - 1];
                return app.MainPage is NavigationPage navigationPage ? navigationPage.CurrentPage : app.MainPage;
            }
        }

        public static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        /// <summary>Taps what shows the text or icon: a button, a toolbar item, a list row, or a view with a tap recognizer.</summary>
        public static void Tap(Page page, string text)
        {
            var elements = Descendants(page).ToList();
            var button = elements.OfType<Button>().FirstOrDefault(x => x.Text == text && x.IsVisible);
            if (button != null)
            {
                button.SendClicked();
                return;
            }
            var imageButton = elements.OfType<ImageButton>().FirstOrDefault(x => (x.Source as FileImageSource)?.File == text);
            if (imageButton != null)
            {
                imageButton.SendClicked();
                return;
            }
            var toolbarItem = page.ToolbarItems.FirstOrDefault(x => (x.IconImageSource as FileImageSource)?.File == text);
            if (toolbarItem != null)
            {
                ((IMenuItemController)toolbarItem).Activate();
                return;
            }
            foreach (var listView in elements.OfType<ListView>())
            {
                var rows = listView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                int index = rows.FindIndex(row => row.GetType().GetProperties().Any(p => Equals(p.GetValue(row), text)));
                if (index >= 0)
                {
                    listView.NotifyRowTapped(index, null);
                    return;
                }
            }
            var label = elements.OfType<Label>().FirstOrDefault(x => x.Text == text || x.FormattedText?.ToString() == text)
                ?? throw new ArgumentException($"Nothing shows \"{text}\" on {page.GetType().Name}");
            for (Element element = label; element != null; element = element.Parent)
            {
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)element);
                    return;
                }
            }
            throw new ArgumentException($"\"{text}\" cannot be tapped");
        }

        /// <summary>Types into the entry or search bar with that name or placeholder.</summary>
        public static void Type(Page page, string field, string text)
        {
            var input = Descendants(page).OfType<InputView>().First(x => x.StyleId == field || (x as Entry)?.Placeholder == field || (x as SearchBar)?.Placeholder == field);
            input.Text = text;
        }

        /// <summary>Presses the keyboard's return key on the entry with that name or placeholder.</summary>
        public static void Return(Page page, string field)
        {
            Descendants(page).OfType<Entry>().First(x => x.StyleId == field || x.Placeholder == field).SendCompleted();
        }

        /// <summary>Picks the item shown as the text in the picker with that title, or the date (dd-MMM-yyyy) in the date picker with that name.</summary>
        public static void Pick(Page page, string title, string item)
        {
            var datePicker = Descendants(page).OfType<DatePicker>().FirstOrDefault(x => x.StyleId == title);
            if (datePicker != null)
            {
                datePicker.Date = DateTime.ParseExact(item, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                return;
            }
            var picker = Descendants(page).OfType<Picker>().First(x => x.Title == title);
            picker.SelectedIndex = picker.Items.IndexOf(item);
        }

        /// <summary>Presses the phone's back button.</summary>
        public static void Back()
        {
            var modals = Application.Current.MainPage.Navigation.ModalStack;
            (modals.Count > 0 ? modals[modals.Count - 1] : Application.Current.MainPage).SendBackButtonPressed();
        }

        /// <summary>What the page shows: its type, its title view, then each visible text.</summary>
        public static string Describe(Page page)
        {
            var lines = new List<string> { page.GetType().Name };
            var titleView = NavigationPage.GetTitleView(page);
            if (titleView != null)
                lines.Add("  title: " + string.Join(" | ", Texts(titleView)));
            lines.AddRange(Texts(page).Select(x => "  " + x));
            return string.Join(Environment.NewLine, lines);
        }

        static IEnumerable<string> Texts(Element root)
        {
            return Visible(root).Select(x =>
                x is Label label ? label.Text ?? label.FormattedText?.ToString()
                : x is Button button ? $"[{button.Text}]"
                : x is Entry entry ? $"{entry.Placeholder}: {entry.Text}"
                : x is Picker picker ? $"{picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")}"
                : x is DatePicker datePicker ? $"{datePicker.StyleId}: {datePicker.Date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture)}"
                : x is WebView webView ? (webView.Source as UrlWebViewSource)?.Url
                : x is ListView listView ? string.Join(Environment.NewLine + "  ", ((ITemplatedItemsView<Cell>)listView).TemplatedItems
                    .OfType<ViewCell>().Select(cell => "- " + string.Join(" | ", Texts(cell.View))))
                : null).Where(x => !string.IsNullOrEmpty(x));
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        static void ShowAll(Element element)
        {
            Show(element);
            foreach (var descendant in Descendants(element))
                Show(descendant);
        }

        static void Show(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            if (element is ScrollView scrollView)
                scrollView.ScrollToRequested += (sender, e) =>
                {
                    scrollView.SetScrolledPosition(e.ScrollX, e.ScrollY);
                    scrollView.SendScrollFinished();
                };
        }
    }

    public class Toast : IToastMessage
    {
        public string Last { get; private set; }

        public void Show(string message)
        {
            Last = message;
            Console.WriteLine("[toast] " + message);
        }
    }

    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }
}
