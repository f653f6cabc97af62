// Stand-in for the parts of Android (Mono.Android) that the app's Android code uses: an activity with
// its window and lifecycle, the application context with the package details read from the app's
// AndroidManifest.xml, and a device described from this machine where a value fits.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }
    }

    public class Activity : Content.Context
    {
        public Views.Window Window { get; } = new Views.Window();

        // The launcher's and the system's calls: create and start, send to the background, bring back.
        public void Launch()
        {
            OnCreate(null);
            OnStart();
        }

        public void Pause() => OnPause();

        public void Resume() => OnResume();

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }
    }

    public static class Application
    {
        public static Content.Context Context { get; } = new Content.Context();
    }
}

namespace Android.Content
{
    public class Context
    {
        public string PackageName => PM.PackageManager.Manifest.Attribute("package")?.Value;

        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();
    }
}

namespace Android.Content.PM
{
    public class PackageInfo
    {
        public string VersionName { get; set; }
    }

    public class PackageManager
    {
        // The app's manifest, which its build copies beside the program.
        internal static XElement Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;

        /// <summary>
        /// The flags argument is ignored here, and an unknown package gives ArgumentException,
        /// where Android throws PackageManager.NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = Manifest;
            if (packageName != manifest.Attribute("package")?.Value)
                throw new ArgumentException($"No package {packageName} is installed.");
            return new PackageInfo { VersionName = manifest.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"))?.Value };
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}";
    }
}

namespace Android.OS
{
    /// <summary>
    /// An empty class here; Android's Bundle holds keyed values.
    /// </summary>
    public class Bundle
    {
    }

    public static class Build
    {
        public static string Model => Environment.MachineName;

        public static string Manufacturer => "Stand-in";

        public static string Hardware => RuntimeInformation.OSDescription;

        public static string Device => Environment.MachineName;

        public static string CpuAbi => RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant();

        public static class VERSION
        {
            /// <summary>
            /// These are fixed values here, unlike Android, which reports the device's own release
            /// and API level.
            /// </summary>
            public static string Release => "11";

            public static int SdkInt => 30;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The resource ids are fixed when the app is built here, so there is nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public Graphics.Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
            // Each window change is printed for the console screen; Android's Window prints
            // nothing.
            Console.WriteLine(this);
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
            Console.WriteLine(this);
        }

        public void SetStatusBarColor(Graphics.Color color)
        {
            StatusBarColor = color;
            Console.WriteLine(this);
        }

        public override string ToString()
        {
            var keptOn = Flags.HasFlag(WindowManagerFlags.KeepScreenOn) ? "on" : "off";
            return $"[status bar {StatusBarColor}] [screen kept on: {keptOn}]";
        }
    }
}
