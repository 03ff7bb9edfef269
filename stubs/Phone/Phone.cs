// The phone stand-in: it does for the app what the Android platform project and the phone do,
// and no more. It gives Xamarin.Forms its platform services (RuntimePlatform Android, a main
// thread, which is ReactiveUI's main thread too), puts a page that becomes the main page or is
// pushed on the screen (IsPlatformEnabled, Appearing), answers alerts as if their button were
// tapped (an alert or a new main page off the main thread throws, as on Android), registers the
// platform's DependencyService services (the entry popup, the video thumbnail, the provider
// sign-in), keeps the phone's storage in a folder, and lets its user (a person at the console, or
// a test) read the screen, type and tap.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZenleTia.Mobile.Controls;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;

namespace PhoneStandIn
{
    public static class Phone
    {
        static readonly MainThread Main = new MainThread();

        /// <summary>
        /// The alerts shown, newest last, as "title: message".
        /// </summary>
        public static List<string> Alerts { get; } = new List<string>();

        /// <summary>
        /// Writes what the phone shows; standard output unless a caller sets another.
        /// </summary>
        public static Action<string> Report { get; set; } = Console.WriteLine;

        public static string Storage { get; private set; }

        /// <summary>
        /// Starts the phone with its storage in the folder given: the platform services, the
        /// platform's services in DependencyService, and the alerts.
        /// </summary>
        public static void Start(string storage)
        {
            Storage = Directory.CreateDirectory(storage).FullName;
            Environment.SetEnvironmentVariable("PHONE_STORAGE", Storage);
            Device.PlatformServices = new PlatformServices(Main);
            Device.Info = new PhoneInfo();
            ReactiveUI.RxApp.MainThreadScheduler = new System.Reactive.Concurrency.SynchronizationContextScheduler(Main);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IEntryPopupLoader, EntryPopupLoader>();
            DependencyService.Register<IGenerateThumbnailService, ThumbnailService>();
            DependencyService.Register<IProviderSignIn, ProviderSignIn>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Main, Page.AlertSignalName, (page, alert) =>
            {
                OnlyOnMain("an alert");
                Alerts.Add($"{alert.Title}: {alert.Message}");
                Report($"alert: {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]");
                alert.SetResult(alert.Accept != null);
            });
        }

        /// <summary>
        /// Launches the app on the main thread as the platform's launcher does, and watches its
        /// pages: each that is shown gets Appearing and is reported.
        /// </summary>
        public static T Launch<T>(Func<T> create) where T : Application
        {
            return OnMain(() =>
            {
                var app = create();
                app.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName != nameof(Application.MainPage))
                        return;
                    OnlyOnMain("a main page");
                    Shown(app.MainPage, "main page");
                };
                Shown(app.MainPage, "main page");
                return app;
            });
        }

        static void OnlyOnMain(string what)
        {
            if (!Main.IsCurrent)
                throw new InvalidOperationException($"Only the main thread may show {what}");
        }

        static void Shown(Page page, string how)
        {
            Watch(page);
            Report($"page: {page.GetType().Name} ({how})");
            Device.BeginInvokeOnMainThread(() =>
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            });
        }

        /// <summary>
        /// Follows the pages that the page pushes, and a main page's detail as it changes.
        /// </summary>
        static void Watch(Page page)
        {
            if (page is NavigationPage navigation)
                navigation.Pushed += (sender, e) => Shown(e.Page, "pushed");
            if (page is MasterDetailPage master)
            {
                Watch(master.Detail);
                master.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(MasterDetailPage.Detail))
                        Watch(master.Detail);
                };
            }
        }

        public static T OnMain<T>(Func<T> func)
        {
            if (!Main.IsCurrent)
            {
                var done = new TaskCompletionSource<T>();
                Main.Post(() =>
                {
                    try { done.SetResult(func()); }
                    catch (Exception e) { done.SetException(e); }
                });
                return done.Task.GetAwaiter().GetResult();
            }
            return func();
        }

        public static void OnMain(Action action)
        {
            OnMain(() => { action(); return true; });
        }

        /// <summary>
        /// What the user looks at: the top modal page, else the main page's current page (the
        /// menu while it is open).
        /// </summary>
        public static Page Screen
        {
            get
            {
                return OnMain(() =>
                {
                    var app = Application.Current;
                    var page = app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
                    while (true)
                    {
                        if (page is MasterDetailPage master)
                            page = master.IsPresented ? master.Master : master.Detail;
                        else if (page is NavigationPage navigation)
                            page = navigation.CurrentPage;
                        else if (page is CarouselPage carousel)
                            return carousel.CurrentPage ?? page;
                        else
                            return page;
                    }
                });
            }
        }

        static IEnumerable<Element> Elements(Element root)
        {
            yield return root;
            foreach (var child in ((IElementController)root).LogicalChildren.SelectMany(Elements))
                yield return child;
            if (root is View view)
                foreach (var gesture in view.GestureRecognizers.OfType<Element>())
                    yield return gesture;
        }

        static object Find(string name)
        {
            var screen = Screen;
            return (NameScope.GetNameScope(screen) == null ? null : screen.FindByName(name)) ?? Elements(screen).FirstOrDefault(e => e.StyleId == name || Text(e) == name)
                ?? (object)screen.ToolbarItems.FirstOrDefault(t => t.Text == name)
                ?? Elements(screen).OfType<ListView>().SelectMany(list => Items(list).Cast<object>()).FirstOrDefault(item => Describe(item).Contains(name))
                ?? throw new InvalidOperationException($"Nothing named or showing \"{name}\" on {screen.GetType().Name}");
        }

        static string Text(Element element)
        {
            var source = (element as Image)?.Source;
            return (element as Label)?.Text ?? (element as Button)?.Text ?? (element as InputView)?.Text ?? (element as SearchBar)?.Text
                ?? (source as UriImageSource)?.Uri.ToString() ?? (source as FileImageSource)?.File ?? (source == null ? null : source.GetType().Name);
        }

        static IEnumerable Items(ListView list)
        {
            return list is DLToolkit.Forms.Controls.FlowListView flow ? flow.FlowItemsSource : list.ItemsSource ?? new object[0];
        }

        /// <summary>
        /// A list item as its row shows it: its texts.
        /// </summary>
        public static string Describe(object item)
        {
            var texts = new[] { "Title", "Name", "DrawerName", "Description", "Stats", "Username", "Message", "Image" }
                .Select(name => item.GetType().GetProperty(name)?.GetValue(item) as string)
                .Where(text => !string.IsNullOrEmpty(text));
            return string.Join(" | ", texts);
        }

        /// <summary>
        /// Types text into the entry, editor or search bar of that name.
        /// </summary>
        public static void Type(string name, string text)
        {
            OnMain(() =>
            {
                var input = Find(name);
                if (input is SearchBar bar)
                    bar.Text = text;
                else
                    ((InputView)input).Text = text;
            });
        }

        /// <summary>
        /// Taps what has that name or shows that text: a button, a tappable label, a toolbar item,
        /// a list item.
        /// </summary>
        public static void Tap(string name)
        {
            OnMain(() =>
            {
                var target = Find(name);
                switch (target)
                {
                    case Button button:
                        ((IButtonController)button).SendClicked();
                        break;
                    case TapGestureRecognizer gesture:
                        gesture.SendTapped((View)gesture.Parent);
                        break;
                    case Label label:
                        label.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(label);
                        break;
                    case ToolbarItem item:
                        ((IMenuItemController)item).Activate();
                        break;
                    default:
                        var list = Elements(Screen).OfType<ListView>().First(l => Items(l).Cast<object>().Contains(target));
                        if (list is DLToolkit.Forms.Controls.FlowListView flow)
                            flow.FlowPerformTap(target);
                        else
                            list.SelectedItem = target;
                        break;
                }
            });
        }

        /// <summary>
        /// Taps the action of the toast that shows.
        /// </summary>
        public static void TapToast()
        {
            OnMain(() => Acr.UserDialogs.UserDialogs.Instance.LastToast.Action.Action());
        }

        public static void OpenMenu()
        {
            OnMain(() => ((MasterDetailPage)Application.Current.MainPage).IsPresented = true);
        }

        /// <summary>
        /// The back button: the page may take it, else the navigation goes back a page.
        /// </summary>
        public static void Back()
        {
            OnMain(() =>
            {
                var screen = Screen;
                if (!screen.SendBackButtonPressed())
                    screen.Navigation.PopAsync();
            });
        }

        /// <summary>
        /// Pulls the list of that name down to refresh it.
        /// </summary>
        public static void PullToRefresh(string name)
        {
            OnMain(() => ((ListView)Find(name)).BeginRefresh());
        }

        /// <summary>
        /// Scrolls the list of that name until its row (counted from 0) is on the screen: each row
        /// that comes into view reports ItemAppearing.
        /// </summary>
        public static void ScrollTo(string name, int row)
        {
            OnMain(() =>
            {
                var list = (ListView)Find(name);
                var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (var i = 0; i <= row && i < rows.Count; i++)
                    list.SendCellAppearing(rows[i]);
            });
        }

        /// <summary>
        /// Drags a finger over the first view on the screen that follows a pan.
        /// </summary>
        public static void Pan(double totalX, double totalY)
        {
            OnMain(() =>
            {
                var pan = Elements(Screen).OfType<PanGestureRecognizer>().First();
                var view = pan.Parent;
                ((IPanGestureController)pan).SendPanStarted(view, 1);
                ((IPanGestureController)pan).SendPan(view, totalX, totalY, 1);
                ((IPanGestureController)pan).SendPanCompleted(view, 1);
            });
        }

        /// <summary>
        /// Pinches the first view on the screen that follows a pinch, around the point given.
        /// </summary>
        public static void Pinch(double scale, Point origin)
        {
            OnMain(() =>
            {
                var pinch = Elements(Screen).OfType<PinchGestureRecognizer>().First();
                var view = pinch.Parent;
                ((IPinchGestureController)pinch).SendPinchStarted(view, origin);
                ((IPinchGestureController)pinch).SendPinch(view, scale, origin);
                ((IPinchGestureController)pinch).SendPinchEnded(view);
            });
        }

        /// <summary>
        /// Swipes the item viewer to its next item.
        /// </summary>
        public static void Swipe()
        {
            OnMain(() =>
            {
                var carousel = (CarouselPage)Screen.Parent;
                carousel.CurrentPage = carousel.Children[carousel.Children.IndexOf(carousel.CurrentPage) + 1];
            });
        }

        /// <summary>
        /// The screen as text: its page, then each text, entry and list item it shows.
        /// </summary>
        public static string Show()
        {
            return OnMain(() =>
            {
                var screen = Screen;
                var lines = new List<string> { $"[{screen.GetType().Name}] {screen.Title}" };
                foreach (var element in Elements(screen))
                {
                    if (element is ListView list)
                        lines.AddRange(Items(list).Cast<object>().Select(item => $"  {list.StyleId ?? "list"}: {Describe(item)}"));
                    else if (element is VisualElement visual && visual.IsVisible && Text(element) != null)
                        lines.Add($"  {element.GetType().Name} {element.StyleId}: {Text(element)}");
                }
                lines.AddRange(screen.ToolbarItems.Select(item => $"  toolbar: {item.Text}"));
                return string.Join(Environment.NewLine, lines);
            });
        }
    }

    /// <summary>
    /// The phone's main thread: one thread that runs what is posted to it, in order, with a
    /// SynchronizationContext so that an await on it comes back to it.
    /// </summary>
    class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;

        public MainThread()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent
        {
            get { return Thread.CurrentThread == _thread; }
        }

        public void Post(Action action)
        {
            _queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Post(() => d(state));
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Phone.Report($"main thread: {e}");
                }
            }
        }
    }

    class PlatformServices : IPlatformServices
    {
        readonly MainThread _main;

        public PlatformServices(MainThread main)
        {
            _main = main;
        }

        public bool IsInvokeRequired { get { return !_main.IsCurrent; } }
        public string RuntimePlatform { get { return Device.Android; } }
        public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }

        public void BeginInvokeOnMainThread(Action action) { _main.Post(action); }
        public Ticker CreateTicker() { return new PhoneTicker(); }
        public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
        public string GetHash(string input) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input))); }
        public string GetMD5Hash(string input) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))); }
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { return 14; }
        public Color GetNamedColor(string name) { return Color.Default; }
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { return new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken); }
        public IIsolatedStorageFile GetUserStoreForApplication() { return new Store(); }
        public void OpenUriAction(Uri uri) { Phone.Report($"open: {uri}"); }
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { return new SizeRequest(new Size(100, 40)); }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _main.Post(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }
    }

    /// <summary>
    /// The app's own files (Xamarin.Forms keeps its image cache there): the folder Store in the
    /// phone's storage.
    /// </summary>
    class Store : IIsolatedStorageFile
    {
        static string Full(string path) { return Path.Combine(Phone.Storage, "Store", path); }

        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) { return Task.FromResult(Directory.Exists(Full(path))); }
        public Task<bool> GetFileExistsAsync(string path) { return Task.FromResult(File.Exists(Full(path))); }
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) { return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path)))); }
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) { return OpenFileAsync(path, mode, access, FileShare.Read); }
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) { return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share)); }
    }

    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize { get { return new Size(1080, 1920); } }
        public override Size ScaledScreenSize { get { return new Size(360, 640); } }
        public override double ScalingFactor { get { return 3; } }
    }

    class PhoneTicker : Ticker
    {
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() { return new ResourceDictionary(); }
    }

    /// <summary>
    /// Shows the popup as a modal page with its entry and one button a popup button.
    /// </summary>
    class EntryPopupLoader : IEntryPopupLoader
    {
        public void ShowPopup(EntryPopup popup)
        {
            var entry = new Entry { Text = popup.Text, StyleId = "Text" };
            var layout = new StackLayout { Children = { new Label { Text = popup.Title }, entry } };
            var page = new ContentPage { Title = popup.Title, Content = layout };
            foreach (var text in popup.Buttons)
            {
                layout.Children.Add(new Button
                {
                    Text = text,
                    Command = new Command(async () =>
                    {
                        await page.Navigation.PopModalAsync();
                        popup.OnPopupClosed(new EntryPopupClosedArgs { Button = text, Text = entry.Text });
                    })
                });
            }
            Application.Current.MainPage.Navigation.PushModalAsync(page);
            Phone.Report($"popup: {popup.Title}");
        }
    }

    /// <summary>
    /// A video's thumbnail: a blank picture written beside the video.
    /// </summary>
    class ThumbnailService : IGenerateThumbnailService
    {
        static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        public string GetVideoThumbnail(string path)
        {
            var thumbnail = Path.ChangeExtension(path, ".png");
            File.WriteAllBytes(thumbnail, Blank);
            return thumbnail;
        }

        public string GetVideoThumbnail(Stream stream, string filePath, out string videoTempOutFile)
        {
            videoTempOutFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.GetExtension(filePath));
            using (var file = File.Create(videoTempOutFile))
                stream.CopyTo(file);
            stream.Position = 0;
            return GetVideoThumbnail(videoTempOutFile);
        }
    }

    /// <summary>
    /// The providers' sign-in: the phone answers with the account it holds for the provider (in
    /// accounts.json in its storage: {"facebook": {"id": …, "email": …, "name": …, "locale": …,
    /// "gender": …}}), or cancels when it holds none.
    /// </summary>
    class ProviderSignIn : IProviderSignIn
    {
        public Task<JObject> SignInAsync(string provider, string clientKey)
        {
            var file = Path.Combine(Phone.Storage, "accounts.json");
            var accounts = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            Phone.Report($"sign-in: {provider} {(accounts[provider] == null ? "cancelled" : "account " + accounts[provider]["email"])}");
            return Task.FromResult(accounts[provider] as JObject);
        }
    }
}
