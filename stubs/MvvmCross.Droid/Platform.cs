// Stand-in for MvvmCross.Droid.Platform.MvxAndroidSetup (MvvmCross 4): fills the container, creates and initializes the app, and
// starts it.
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.Sqlite;

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext) { ApplicationContext = applicationContext; }

        protected Context ApplicationContext { get; }

        /// <summary>
        /// Registers the presenter and the plugins in a cleared container, creates the app, runs its Initialize and then
        /// InitializeLastChance, and starts the app through its IMvxAppStart.
        /// </summary>
        public virtual void Initialize()
        {
            Mvx.ClearAll();
            var presenter = new MvxAndroidViewPresenter(GetViewAssemblies());
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton<IMvxLocationWatcher>(new MvxLocationWatcher());
            Mvx.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory());
            var app = CreateApp();
            presenter.ViewModelAssemblies = new[] { app.GetType().Assembly };
            app.Initialize();
            InitializeLastChance();
            Mvx.Resolve<IMvxAppStart>()?.Start();
        }

        protected abstract MvxApplication CreateApp();

        /// <summary>The app's own last steps, after its Initialize and before it starts.</summary>
        protected virtual void InitializeLastChance() { }

        /// <summary>Where the presenter looks for activities: the setup's assembly.</summary>
        protected virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };
    }
}
