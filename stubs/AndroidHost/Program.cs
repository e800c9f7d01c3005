// Stands in for the Android device: launches the app's MainLauncher activity, as Android does when the app is
// opened, and prints each screen as it is shown, until its input ends.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Droid.Views;

MvxAndroidViewPresenter.ScreenShown += (sender, screen) => Console.WriteLine("screen: " + screen);
var launcher = typeof(CynoRex.Droid.Setup).Assembly.GetTypes()
    .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Application.Context.StartActivity(new Intent(Application.Context, launcher));
Console.In.ReadToEnd();
