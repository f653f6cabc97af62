// Stand-in for Xamarin.Forms' Android platform, which needs a phone. Forms.Init puts platform services
// of this machine in place; FormsAppCompatActivity runs the app through its start, sleep and resume,
// and plays its screen on the console: the window, then the labels, buttons and switches of the pages.
// A typed line answers the open alert or prompt, or taps the button or switch that it names; `pause`
// and `resume` send the app to the background and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // A phone screen of 360 by 640 points, held upright.
    internal class PhoneInfo : DeviceInfo
    {
        public PhoneInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(720, 1280);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 2;
    }

    internal class PlatformServices : IPlatformServices
    {
        // The console has no UI thread of its own, so main-thread work runs at once where it is asked for.
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size == NamedSize.Large ? 22 : 14;

        public Color GetNamedColor(string name) => Color.Default;

        public void OpenUriAction(Uri uri) => Console.WriteLine($"Opening {uri.AbsoluteUri}");

        // Nothing in the app animates, downloads, times or measures, so the rest is not played.
        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
        {
            int Byte(double value) => (int)Math.Round(value * 255);
            return new global::Android.Graphics.Color(Byte(color.R), Byte(color.G), Byte(color.B), Byte(color.A));
        }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application _application;
        private Action<string> _answer;

        protected void LoadApplication(Application application)
        {
            _application = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
                Ask($"{alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]", line => alert.SetResult(Named(alert.Accept, line))));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, prompt) =>
                Ask($"{prompt.Title}: {prompt.Message} (type the answer, or {prompt.Cancel})", line => prompt.SetResult(Named(prompt.Cancel, line) ? null : line)));
        }

        protected override void OnStart()
        {
            _application.SendStart();
            Appear(_application.MainPage, true);
        }

        protected override void OnPause()
        {
            Appear(_application.MainPage, false);
            _application.SendSleep();
        }

        protected override void OnResume()
        {
            _application.SendResume();
            Appear(_application.MainPage, true);
        }

        /// <summary>
        /// Shows the screen and plays it until the input ends, a typed line at a time.
        /// </summary>
        public void Run(TextReader input)
        {
            Show();
            string line;
            while ((line = input.ReadLine()) != null)
                Enter(line.Trim());
        }

        public void Enter(string line)
        {
            var answer = Interlocked.Exchange(ref _answer, null);
            if (answer != null)
                answer(line);
            else if (line == "pause")
            {
                Pause();
                return;
            }
            else if (line == "resume")
                Resume();
            else if (!Tap(line))
            {
                Console.WriteLine($"Nothing on the screen is named \"{line}\".");
                return;
            }
            Show();
        }

        private void Ask(string question, Action<string> answer)
        {
            // Pages of an app that an earlier activity ran are not on this screen.
            if (Application.Current != _application)
                return;
            _answer = answer;
            Console.WriteLine(question);
        }

        private bool Tap(string name)
        {
            foreach (var item in Items(_application.MainPage))
            {
                if (item is Button button && Named(button.Text, name))
                    ((IButtonController)button).SendClicked();
                else if (item is SwitchCell cell && Named(cell.Text, name))
                    cell.On = !cell.On;
                else
                    continue;
                return true;
            }
            return false;
        }

        private void Show()
        {
            Console.WriteLine(Window);
            foreach (var item in Items(_application.MainPage))
            {
                if (item is Page page)
                    Console.WriteLine(page.Title);
                else if (item is Label label)
                    Console.WriteLine($"  {label.Text}");
                else if (item is Button button)
                    Console.WriteLine($"  [{button.Text}]");
                else if (item is SwitchCell cell)
                    Console.WriteLine($"  [{cell.Text}: {(cell.On ? "on" : "off")}]");
            }
        }

        private static bool Named(string text, string name) => string.Equals(text, name, StringComparison.OrdinalIgnoreCase);

        // The pages and views on the screen, in the order that it shows them: the detail, then the flyout.
        private static IEnumerable<object> Items(object element)
        {
            switch (element)
            {
                case FlyoutPage page:
                    return Items(page.Detail).Concat(Items(page.Flyout));
                case NavigationPage page:
                    return Items(page.CurrentPage);
                case ContentPage page:
                    return new object[] { page }.Concat(Items(page.Content));
                case Layout<View> layout:
                    return layout.Children.SelectMany(Items);
                case TableView table:
                    return table.Root.SelectMany(section => section).SelectMany(Items);
                case ViewCell cell:
                    return Items(cell.View);
                default:
                    return new[] { element };
            }
        }

        // As the platform's renderers do, a page is marked as on the screen, so that its alerts and
        // prompts are sent and not held back.
        private static void Appear(Page page, bool appearing)
        {
            page.IsPlatformEnabled = true;
            if (appearing)
                page.SendAppearing();
            else
                page.SendDisappearing();
            if (page is FlyoutPage flyout)
            {
                Appear(flyout.Flyout, appearing);
                Appear(flyout.Detail, appearing);
            }
        }
    }
}
