/*
 * Drives the whole app end to end: each test launches MainActivity, feeds it typed lines, and
 * checks the printed output, the window state and the saved files. Launch clears Ioc.Container so
 * that each launch acts as a new process. Opened waits for the background start work by watching
 * OpenCount. Tests run one at a time because they replace process-wide state: console output, the
 * culture and an environment variable.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Views;
using VisitorCount.Droid;
using VisitorCount.Services.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisitorCount.Tests
{
    /// <summary>
    /// Each test starts the app as the phone's launcher does, with its data in a new folder, and reads
    /// what the screen and the analytics stand-ins print.
    /// </summary>
    public class AppTests
    {
        private readonly StringWriter _printed = new StringWriter();
        private readonly string _dataFolder = Directory.CreateTempSubdirectory().FullName;
        private int _opens;

        public AppTests()
        {
            // On Linux, .NET resolves LocalApplicationData from XDG_DATA_HOME, so LocalFiles
            // writes under this test's own temporary folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataFolder);
            // Synchronized because output can come from the off-main-thread start work as well as
            // from the test thread.
            Console.SetOut(TextWriter.Synchronized(_printed));
            // The invariant culture fixes the number format shown on screen, as in the expected
            // "1,234".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private string Printed => _printed.ToString();

        // A start of the app in a new process: the container and its singletons are made anew.
        private MainActivity Launch(string typed = "")
        {
            Ioc.Container = null;
            var activity = new MainActivity();
            activity.Launch();
            // Waits for the start's background work before any typed line is played.
            Opened();
            activity.Run(new StringReader(typed));
            return activity;
        }

        // The work of a start or resume runs off the main thread and ends with the review prompt's
        // count, which is waited for.
        private void Opened()
        {
            // _opens counts every start and resume in this test. Because the data folder is new,
            // OpenCount must reach the same number, for example 2 after two launches.
            var opens = ++_opens;
            WaitFor(() => Ioc.Resolve<ISettingsService>().OpenCount == opens);
        }

        private string ShownCount()
        {
            var lines = Printed.Split(Environment.NewLine);
            // This assumes the count is printed on the line right after the page title "Visitor
            // Count". LastIndexOf takes the latest screen, so earlier launches' output in the same
            // buffer is skipped.
            return lines[Array.LastIndexOf(lines, "Visitor Count") + 1].Trim();
        }

        private static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            // Polls every 10 ms for up to 5 s, then asserts once more, so a timeout fails the test
            // instead of hanging it.
            while (!condition() && clock.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        private int Count(string text) => Regex.Matches(Printed, Regex.Escape(text)).Count;

        [Fact]
        public void StartShowsTheSavedCountAndReportsTheScreens()
        {
            var activity = Launch();

            Assert.Equal("0", ShownCount());
            Assert.Equal("#222831", activity.Window.StatusBarColor.ToString());
            var screens = Regex.Matches(Printed, "(Firebase screen|App Center event): \\w+").Select(m => m.Value);
            Assert.Equal(new[] { "Firebase screen: Loading", "App Center event: Loading", "Firebase screen: Counter", "App Center event: Counter" }, screens);
        }

        [Fact]
        public void IncreaseAndDecreaseChangeAndKeepTheCount()
        {
            Launch("Increase\nIncrease\nIncrease\nDecrease");

            Assert.Equal("2", ShownCount());
            // Three increases give three events and the decrease sends none. The Firebase name has
            // no space, while the App Center name keeps it.
            Assert.Equal(3, Count("Firebase event: VisitAdded"));
            Assert.Equal(3, Count("App Center event: Visit Added (Model="));
            Launch();
            Assert.Equal("2", ShownCount());
        }

        [Fact]
        public void AnUnreadableCountStartsAtZeroAndIsReported()
        {
            Directory.CreateDirectory(Path.Combine(_dataFolder, "VisitorCount"));
            // Text that is not a number makes Convert.ChangeType throw FormatException, which
            // LocalFiles reports before falling back to 0.
            File.WriteAllText(Path.Combine(_dataFolder, "VisitorCount", "count"), "twelve");

            Launch();

            Assert.Equal("0", ShownCount());
            Assert.Contains("App Center error: FormatException", Printed);
        }

        [Fact]
        public void SetValueAndResetChangeTheCount()
        {
            Launch("Set value\n1234");
            Assert.Equal("1,234", ShownCount());

            // A new start on the same data folder, so Reset acts on the saved 1234.
            Launch("Reset");
            Assert.Equal("0", ShownCount());
            Launch();
            Assert.Equal("0", ShownCount());
        }

        [Fact]
        public void SetValueKeepsTheCountWhenTheAnswerIsNoNumber()
        {
            // Four prompts in turn: 42 is set, then an empty line, abc and Cancel each leave 42.
            Launch("Set value\n42\nSet value\n\nSet value\nabc\nSet value\nCancel");

            Assert.Equal("42", ShownCount());
        }

        [Fact]
        public void KeepScreenOnIsAppliedAtOnceAndOnEveryStartAndResume()
        {
            var activity = Launch("Keep screen on");
            Assert.True(activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));

            activity = Launch();
            Assert.Contains("[Keep screen on: on]", Printed);
            Assert.True(activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
            // Clearing the flag by hand shows that the resume itself sets it again.
            activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            activity.Enter("pause");
            activity.Enter("resume");
            Opened();
            Assert.True(activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
        }

        [Fact]
        public void RateAppAndEmailUsOpenTheirAddresses()
        {
            Launch("Rate app\nEmail us");

            Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.companyname.visitorcount", Printed);
            Assert.Contains("Opening mailto:support@example.com?subject=Visitor%20Count%201.0", Printed);
        }

        [Fact]
        public void TheReviewIsAskedOnceOnTheFifthOpen()
        {
            for (var open = 1; open <= 4; open++)
                Launch();
            // Four launches bring OpenCount to 4, below the prompt's open of 5.
            Assert.Equal(0, Count("Enjoying Visitor Count?"));

            var activity = Launch();
            // The question is asked from the start's background work, so the test waits for it.
            WaitFor(() => Count("Enjoying Visitor Count?") == 1);
            activity.Enter("Yes");
            WaitFor(() => Count("Opening https://play.google.com/") == 1);

            activity.Enter("pause");
            activity.Enter("resume");
            Opened();
            // The resume makes open 6 and this launch open 7, both past 5, so the question is not
            // asked again.
            Launch();
            Assert.Equal(1, Count("Enjoying Visitor Count?"));
        }

        [Fact]
        public void TrackErrorOnceReportsOnlyTheFirstError()
        {
            Launch();
            var analytics = Ioc.Resolve<IAnalyticsService>();

            analytics.TrackErrorOnce(new InvalidOperationException("first"));
            analytics.TrackErrorOnce(new InvalidOperationException("second"));

            Assert.Contains("App Center error: InvalidOperationException: first", Printed);
            Assert.DoesNotContain("second", Printed);
        }
    }
}
