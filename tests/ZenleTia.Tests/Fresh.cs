using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenleTia.Tests
{
    /// <summary>
    /// Runs a scenario as in a new process of the phone: the app, Xamarin.Forms, the stand-ins and
    /// their statics are loaded anew, in a load context of their own, with the phone's storage in
    /// a new folder.
    /// </summary>
    public static class Fresh
    {
        public static Task Run(Func<Task> scenario)
        {
            var context = new FreshContext();
            var copy = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location);
            var method = copy.ManifestModule.ResolveMethod(scenario.Method.MetadataToken);
            var target = method.IsStatic ? null : method.DeclaringType.GetField("<>9").GetValue(null);
            Environment.SetEnvironmentVariable("PHONE_STORAGE", Directory.CreateTempSubdirectory("phone").FullName);
            using (context.EnterContextualReflection())
                return (Task)method.Invoke(target, null);
        }

        /// <summary>
        /// Waits, up to 20 seconds, until the condition holds.
        /// </summary>
        public static async Task Until(Func<bool> condition, string what = "the condition")
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), $"Timed out waiting for {what}");
                await Task.Delay(50);
            }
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
