using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using PhoneStandIn;
using ServerStandIn;
using Xunit;
using ZenleTia.Mobile;
using ZenleTia.Mobile.Services;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenleTia.Tests
{
    /// <summary>
    /// Runs a scenario as in a new process of the phone: the app, Xamarin.Forms, the stand-ins and
    /// their statics are loaded anew, in a load context of their own, with the phone's storage in
    /// a new folder (or the one given, for a restart). The server stand-in listens for the whole
    /// test run on a free port of 127.0.0.1.
    /// </summary>
    public static class Fresh
    {
        static WebApplication _server;

        public static Task Run(Func<Task> scenario, string storage = null)
        {
            if (_server == null)
            {
                _server = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" });
                _server.StartAsync().Wait();
                Environment.SetEnvironmentVariable("ZENLETIA_ENDPOINT", _server.Urls.First() + "/v1.0");
            }
            Environment.SetEnvironmentVariable("PHONE_STORAGE", storage ?? Directory.CreateTempSubdirectory("phone").FullName);

            var context = new FreshContext();
            var copy = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location);
            var method = copy.ManifestModule.ResolveMethod(scenario.Method.MetadataToken);
            var target = method.IsStatic ? null : method.DeclaringType.GetField("<>9").GetValue(null);
            using (context.EnterContextualReflection())
                return (Task)method.Invoke(target, null);
        }

        /// <summary>
        /// Starts the phone, points the app at the server stand-in and launches the app.
        /// </summary>
        public static App Launch()
        {
            // The app runs as on the phone, where ReactiveUI's main thread is the phone's.
            Splat.ModeDetector.OverrideModeDetector(new OnThePhone());
            Phone.Start(Environment.GetEnvironmentVariable("PHONE_STORAGE"));
            AppSettingsService.Instance.EndpointHost = Environment.GetEnvironmentVariable("ZENLETIA_ENDPOINT");
            return Phone.Launch(() => new App());
        }

        /// <summary>
        /// An API address on this machine where nothing listens, as when the server is out of reach.
        /// </summary>
        public static string Unreachable()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/v1.0";
        }

        /// <summary>
        /// Waits, up to 20 seconds, until the condition holds.
        /// </summary>
        public static async Task Until(Func<bool> condition, string what = "the condition")
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(20))
                    Assert.Fail($"Timed out waiting for {what}, with the screen:{Environment.NewLine}{Phone.Show()}");
                await Task.Delay(50);
            }
        }

        public static Task UntilShown<TPage>()
        {
            return Until(() => Phone.Screen is TPage, typeof(TPage).Name);
        }

        class OnThePhone : Splat.IModeDetector
        {
            public bool? InUnitTestRunner() { return false; }
        }

        class FreshContext : AssemblyLoadContext
        {
            readonly AssemblyDependencyResolver _resolver = new AssemblyDependencyResolver(typeof(Fresh).Assembly.Location);

            protected override Assembly Load(AssemblyName name)
            {
                if (name.Name.StartsWith("xunit"))
                    return null;
                var path = _resolver.ResolveAssemblyToPath(name);
                return path == null ? null : LoadFromAssemblyPath(path);
            }
        }
    }
}
