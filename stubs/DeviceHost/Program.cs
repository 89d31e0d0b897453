// The start of the app on the phone stand-in, as a head project's MainActivity is: it sets the
// phone up, points the app at the dealer CRM service, starts the app and prints the page that
// opened. Then it reads a person's touches from the console, one per line:
//   page | tap <text or icon> | type <field>=<text> | return <field> | pick <title or date picker>=<item or date>
//   back | answer <text> | photo <file> | offline | online | wait <seconds>
using System;
using System.Threading;
using Plugin.Connectivity;
using Plugin.Media;

namespace DeviceHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The phone's main thread has a synchronization context, as Android's has.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            Phone.SetUp();
            Phone.PointAt(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
            Phone.Start();
            Console.WriteLine(Phone.CurrentPage.GetType().Name + " opened");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Run(line.Trim());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[error] " + ex.Message);
                }
            }
        }

        static void Run(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1);
            string[] pair = rest.Split('=', 2);
            switch (verb)
            {
                case "page": Console.WriteLine(Phone.Describe(Phone.CurrentPage)); return;
                case "tap": Phone.Tap(Phone.CurrentPage, rest); break;
                case "type": Phone.Type(Phone.CurrentPage, pair[0], pair.Length > 1 ? pair[1] : ""); break;
                case "return": Phone.Return(Phone.CurrentPage, rest); break;
                case "pick": Phone.Pick(Phone.CurrentPage, pair[0], pair[1]); break;
                case "back": Phone.Back(); break;
                case "answer": Phone.Answers.Enqueue(rest); return;
                case "photo": CrossMedia.Current.PhotoToPick = rest; return;
                case "offline": CrossConnectivity.Current.IsConnected = false; return;
                case "online": CrossConnectivity.Current.IsConnected = true; return;
                case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest))); return;
                case "": return;
                default: Console.WriteLine("[error] unknown: " + verb); return;
            }
            Thread.Sleep(500);
            Console.WriteLine("-> " + Phone.CurrentPage.GetType().Name);
        }
    }
}
