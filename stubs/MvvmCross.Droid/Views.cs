// Stand-in for MvvmCross.Droid.Views (MvvmCross 4): the activity that carries a view model, and the presenter that shows a view
// model by starting the activity named like it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Views
{
    /// <summary>An activity for a view model: the one the presenter shows it for, else one made for the view's name, as MvvmCross loads it.</summary>
    public class MvxActivity : Activity
    {
        public MvxActivity()
        {
            ViewModel = Presenter?.TakePending(GetType());
        }

        private static MvxAndroidViewPresenter Presenter => Mvx.Resolve<IMvxViewPresenter>() as MvxAndroidViewPresenter;

        public IMvxViewModel ViewModel { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var presenter = Presenter;
            if (ViewModel == null) ViewModel = presenter?.LoadViewModel(GetType());
            presenter?.Attach(this);
        }
    }

    /// <summary>A screen: a view model and the activity that shows it, none where the app has no view for it.</summary>
    public class MvxScreen : EventArgs
    {
        internal MvxScreen(IMvxViewModel viewModel, Activity activity) { ViewModel = viewModel; Activity = activity; }

        public IMvxViewModel ViewModel { get; }

        public Activity Activity { get; internal set; }

        public override string ToString() => ViewModel?.GetType().Name + (Activity == null ? " (no view)" : " in " + Activity.GetType().Name);
    }

    /// <summary>
    /// Shows a view model by starting the activity of the view assemblies named like it (ChangePinViewModel: ChangePinView), with
    /// its ViewModel set; a view model with no such activity becomes the current screen without one. Close finishes or drops it.
    /// </summary>
    public class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        private readonly IEnumerable<Assembly> _viewAssemblies;
        private readonly List<MvxScreen> _screens = new List<MvxScreen>();
        private readonly Dictionary<Type, IMvxViewModel> _pending = new Dictionary<Type, IMvxViewModel>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> viewAssemblies) { _viewAssemblies = viewAssemblies; }

        /// <summary>Where view models for activities started by an intent are looked up: the app's assembly.</summary>
        public IEnumerable<Assembly> ViewModelAssemblies { get; set; } = new Assembly[0];

        /// <summary>Raised for each screen shown, by the presenter of whichever setup ran last, so a host can listen before it starts the app.</summary>
        public static event EventHandler<MvxScreen> ScreenShown;

        /// <summary>The newest screen not closed and whose activity, if any, has not finished.</summary>
        public MvxScreen CurrentScreen
        {
            get { lock (_screens) return _screens.LastOrDefault(s => s.Activity == null || !s.Activity.IsFinishing); }
        }

        public void Show(IMvxViewModel viewModel)
        {
            var name = viewModel.GetType().Name;
            var viewName = (name.EndsWith("ViewModel") ? name.Substring(0, name.Length - "Model".Length) : name + "View");
            var viewType = _viewAssemblies.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == viewName && typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract);
            var screen = new MvxScreen(viewModel, null);
            lock (_screens) _screens.Add(screen);
            if (viewType == null)
            {
                ScreenShown?.Invoke(this, screen);
                return;
            }
            lock (_pending) _pending[viewType] = viewModel;
            Application.Context.StartActivity(new Intent(Application.Context, viewType).AddFlags(ActivityFlags.NewTask));
        }

        public void Close(IMvxViewModel viewModel)
        {
            MvxScreen screen;
            lock (_screens)
            {
                screen = _screens.LastOrDefault(s => s.ViewModel == viewModel);
                _screens.Remove(screen);
            }
            screen?.Activity?.Finish();
        }

        internal IMvxViewModel TakePending(Type viewType)
        {
            lock (_pending) return _pending.Remove(viewType, out var viewModel) ? viewModel : null;
        }

        /// <summary>The view model named like the view (ChangePinView: ChangePinViewModel), built, given no values and started.</summary>
        internal IMvxViewModel LoadViewModel(Type viewType)
        {
            var name = viewType.Name + (viewType.Name.EndsWith("View") ? "Model" : "ViewModel");
            var type = ViewModelAssemblies.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(IMvxViewModel).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) return null;
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(type);
            viewModel.Init(new MvxBundle(null));
            viewModel.Start();
            return viewModel;
        }

        /// <summary>Joins a created activity to its screen (a new one when it was started by an intent) and tells ScreenShown.</summary>
        internal void Attach(MvxActivity activity)
        {
            MvxScreen screen;
            lock (_screens)
            {
                screen = _screens.LastOrDefault(s => s.Activity == null && s.ViewModel != null && s.ViewModel == activity.ViewModel);
                if (screen == null) _screens.Add(screen = new MvxScreen(activity.ViewModel, activity));
                screen.Activity = activity;
            }
            ScreenShown?.Invoke(this, screen);
        }
    }
}
