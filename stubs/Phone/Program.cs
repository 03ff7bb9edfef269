// The start of the phone stand-in: points the app's EndpointHost setting at the server address
// given, creates the app as the platform's launcher does and reports the page shown and each
// later change until it is stopped. Its user types commands on standard input (help lists them).
using System;
using System.IO;
using System.Linq;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using ZenleTia.Mobile;
using ZenleTia.Mobile.Services;

namespace PhoneStandIn
{
    public static class Program
    {
        const string Help = @"commands: show | type NAME TEXT | tap NAME-OR-TEXT | toast | menu | back | refresh LIST | scroll LIST ROW | pan X Y | pinch SCALE | swipe | quit";

        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Phone ENDPOINT [--storage DIR] [--deny Camera|Storage]...");
                return;
            }

            var storage = "phone-storage";
            for (var i = 1; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--storage")
                    storage = args[i + 1];
                else if (args[i] == "--deny")
                    CrossPermissions.Current.UserDenies.Add(Enum.Parse<Permission>(args[i + 1], true));
            }

            Phone.Start(storage);
            AppSettingsService.Instance.EndpointHost = args[0];
            Console.WriteLine($"phone: storage {Path.GetFullPath(storage)}, app endpoint {args[0]}");
            Phone.Launch(() => new App());

            // Read apart from Console.In, whose lock would hold up what other threads write meanwhile.
            var input = new StreamReader(Console.OpenStandardInput());
            string line;
            while ((line = input.ReadLine()) != null && line != "quit")
            {
                var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                try
                {
                    switch (words[0])
                    {
                        case "show": Console.WriteLine(Phone.Show()); break;
                        case "type": Phone.Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
                        case "tap": Phone.Tap(line.Substring(4).Trim()); break;
                        case "toast": Phone.TapToast(); break;
                        case "menu": Phone.OpenMenu(); break;
                        case "back": Phone.Back(); break;
                        case "refresh": Phone.PullToRefresh(words[1]); break;
                        case "scroll": Phone.ScrollTo(words[1], int.Parse(words[2])); break;
                        case "pan": Phone.Pan(double.Parse(words[1]), double.Parse(words[2])); break;
                        case "pinch": Phone.Pinch(double.Parse(words[1]), new Xamarin.Forms.Point(100, 100)); break;
                        case "swipe": Phone.Swipe(); break;
                        default: Console.WriteLine(Help); break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine($"phone: {e.Message}");
                }
            }
            if (line == null)
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
