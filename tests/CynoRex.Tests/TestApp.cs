using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using CynoRexApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace CynoRex.Tests
{
    /// <summary>
    /// The API stand-in, started in-process before any test touches ApiConstants, and the app started as
    /// Android starts it, on a new local storage folder.
    /// </summary>
    public static class TestApp
    {
        public static WebApplication Api { get; private set; }

        public static Store Server => Api.Services.GetRequiredService<Store>();

        [ModuleInitializer]
        internal static void StartApi()
        {
            Api = ApiServer.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("CYNOREX_API_URL", Api.Urls.First() + "/api/");
        }

        /// <summary>Launches the MainLauncher activity on an empty local storage folder, as a fresh install.</summary>
        public static MvxAndroidViewPresenter Start()
        {
            PCLStorage.FileSystem.LocalStoragePath = Directory.CreateTempSubdirectory("cynorex-app").FullName;
            var launcher = typeof(Droid.Setup).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            return (MvxAndroidViewPresenter)Mvx.Resolve<IMvxViewPresenter>();
        }

        /// <summary>Waits for the app's background work until probe gives a value.</summary>
        public static T Await<T>(Func<T> probe, string what)
        {
            for (var waited = 0; waited < 15000; waited += 50, Thread.Sleep(50))
            {
                var value = probe();
                if (value != null && !value.Equals(default(T))) return value;
            }
            throw new TimeoutException("waited in vain for " + what);
        }

        /// <summary>The current screen's view model, once it is a TViewModel.</summary>
        public static TViewModel Screen<TViewModel>(this MvxAndroidViewPresenter presenter) where TViewModel : class, IMvxViewModel =>
            Await(() => presenter.CurrentScreen?.ViewModel as TViewModel, typeof(TViewModel).Name);
    }
}
