using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.LoginPage;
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

        private static readonly List<IMvxViewModel> ShownSinceStart = new List<IMvxViewModel>();

        private static int _callsInFlight;

        [ModuleInitializer]
        internal static void StartApi()
        {
            Api = ApiServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Api.Use(async (context, next) =>
            {
                Interlocked.Increment(ref _callsInFlight);
                try { await next(); } finally { Interlocked.Decrement(ref _callsInFlight); }
            });
            Api.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("CYNOREX_API_URL", Api.Urls.First() + "/api/");
            MvxAndroidViewPresenter.ScreenShown += (sender, screen) => { lock (ShownSinceStart) ShownSinceStart.Add(screen.ViewModel); };
        }

        /// <summary>Launches the MainLauncher activity on an empty local storage folder, as a fresh install, or on the last one.</summary>
        public static MvxAndroidViewPresenter Start(bool freshInstall = true)
        {
            SettleEarlierWork();
            lock (ShownSinceStart) ShownSinceStart.Clear();
            if (freshInstall) PCLStorage.FileSystem.LocalStoragePath = Directory.CreateTempSubdirectory("cynorex-app").FullName;
            var launcher = typeof(Droid.Setup).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            return (MvxAndroidViewPresenter)Mvx.Resolve<IMvxViewPresenter>();
        }

        /// <summary>
        /// A verified user with a location, registered on the API stand-in earlier, who starts the app on a fresh
        /// install (or on the last one, after a logout) and signs in on the login screen; returns once the home dashboard shows.
        /// </summary>
        public static MvxAndroidViewPresenter SignIn(string phone, string pin = "1357", bool freshInstall = true)
        {
            Server.Users.Add(new User { Phone = phone, Pin = pin, IsActive = true, TitleId = 1, FirstName = "Test", LastName = phone, CountryID = 1, UserTypeId = 1,
                SubscriptionTypeId = 1, PreferredLanguage = 1, Location = "Hyderabad", PlaceID = "place-" + phone });
            var presenter = Start(freshInstall);
            var login = presenter.Screen<LoginViewModel>();
            login.UserName = phone;
            login.Password1 = pin.Substring(0, 1);
            login.Password2 = pin.Substring(1, 1);
            login.Password3 = pin.Substring(2, 1);
            login.Password4 = pin.Substring(3);
            login.SigninClickCommand.Execute(null);
            Shown<HomeViewModel>();
            return presenter;
        }

        private static int? _idleWorkers;

        /// <summary>
        /// Lets the background work of the app an earlier test started come to rest (no API call in flight, no queued
        /// work and no more pool threads at work than before the first start, for a moment), so that it doesn't run on
        /// into the next install's database.
        /// </summary>
        private static void SettleEarlierWork()
        {
            _idleWorkers ??= BusyWorkers();
            for (int quiet = 0, waited = 0; quiet < 200 && waited < 10000; waited += 10, Thread.Sleep(10))
                quiet = Volatile.Read(ref _callsInFlight) == 0 && ThreadPool.PendingWorkItemCount == 0 && BusyWorkers() <= _idleWorkers ? quiet + 10 : 0;
        }

        private static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available;
        }

        /// <summary>Waits for the app's background work until probe gives a value.</summary>
        public static T Await<T>(Func<T> probe, string what)
        {
            for (var waited = 0; waited < 30000; waited += 50, Thread.Sleep(50))
            {
                var value = probe();
                if (value != null && !value.Equals(default(T))) return value;
            }
            throw new TimeoutException("waited in vain for " + what);
        }

        /// <summary>The view model of the latest TViewModel screen shown since the app started, once there is one.</summary>
        public static TViewModel Shown<TViewModel>() where TViewModel : class, IMvxViewModel =>
            Await(() => { lock (ShownSinceStart) return ShownSinceStart.OfType<TViewModel>().LastOrDefault(); }, typeof(TViewModel).Name + " shown");

        /// <summary>The current screen's view model, once it is a TViewModel.</summary>
        public static TViewModel Screen<TViewModel>(this MvxAndroidViewPresenter presenter) where TViewModel : class, IMvxViewModel =>
            Await(() => presenter.CurrentScreen?.ViewModel as TViewModel, typeof(TViewModel).Name);
    }
}
