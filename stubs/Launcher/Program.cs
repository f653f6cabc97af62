// Stand-in for the phone's launcher: it starts the app's main activity and plays its screen on the
// console until the input ends.
using System;
using System.Diagnostics;
using System.Threading;
using VisitorCount.Droid;

var activity = new MainActivity();
activity.Launch();
activity.Run(Console.In);

// A phone keeps the app's process once its screen is left, so the app's work off the main thread
// (that of a start or resume) is let end before the launcher quits.
bool Working()
{
    ThreadPool.GetMaxThreads(out var most, out _);
    ThreadPool.GetAvailableThreads(out var free, out _);
    return most > free || ThreadPool.PendingWorkItemCount > 0;
}
var waited = Stopwatch.StartNew();
while (Working() && waited.ElapsedMilliseconds < 5000)
    Thread.Sleep(10);
