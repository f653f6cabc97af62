// Stand-in for the phone's launcher: it starts the app's main activity and plays its screen on the
// console until the input ends.
using System;
using VisitorCount.Droid;

var activity = new MainActivity();
activity.Launch();
activity.Run(Console.In);
