// Stand-in for MvvmCross.Core.ViewModels (MvvmCross 4): view models, navigation, commands and the application object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);
        void Start();
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public IDictionary<string, string> Data { get; } = new Dictionary<string, string>();

        /// <summary>Takes a dictionary as it is, otherwise the public properties of the object.</summary>
        public MvxBundle(object values)
        {
            if (values is IDictionary<string, string> dictionary)
                foreach (var pair in dictionary) Data[pair.Key] = pair.Value;
            else if (values != null)
                foreach (var property in values.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    Data[property.Name] = property.GetValue(values)?.ToString();
        }
    }

    public class MvxRequestedBy { }

    /// <summary>What the host shows: it gets every view model shown and every one closed.</summary>
    public interface IMvxViewPresenter
    {
        void Show(IMvxViewModel viewModel);
        void Close(IMvxViewModel viewModel);
    }

    public abstract class MvxNavigatingObject : MvvmCross.Platform.Core.MvxMainThreadDispatchingObject
    {
        [ThreadStatic] private static int _building;
        [ThreadStatic] private static List<IMvxViewModel> _shownWhileBuilding;

        /// <summary>
        /// Builds the view model through the container, hands it the values, starts it and shows it. A view model that
        /// another one shows while it is being built (from its constructor or Start) is shown after it, as on a device.
        /// </summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
            where TViewModel : IMvxViewModel
        {
            IMvxViewModel viewModel;
            _building++;
            try
            {
                // The view model is built, given its bundle and started here, before any presenter
                // sees it, and only Init(IMvxBundle) is called. MvvmCross instead passes a request
                // to the presenter, and the view loads the view model, also calling Init methods
                // whose parameters are filled from the bundle by name.
                viewModel = (IMvxViewModel)Mvx.IocConstruct(typeof(TViewModel));
                viewModel.Init(new MvxBundle(parameterValuesObject));
                viewModel.Start();
            }
            finally { _building--; }
            if (_building > 0)
            {
                (_shownWhileBuilding ??= new List<IMvxViewModel>()).Add(viewModel);
                return true;
            }
            var shown = new List<IMvxViewModel> { viewModel };
            if (_shownWhileBuilding != null) shown.AddRange(_shownWhileBuilding);
            _shownWhileBuilding = null;
            foreach (var each in shown) Mvx.Resolve<IMvxViewPresenter>()?.Show(each);
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            Mvx.Resolve<IMvxViewPresenter>()?.Close(viewModel);
            return true;
        }
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var member = (property.Body as MemberExpression) ?? (MemberExpression)((UnaryExpression)property.Body).Operand;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(member.Member.Name));
        }

        public virtual void RaiseAllPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        public void Init(IMvxBundle parameters) => InitFromBundle(parameters);

        protected virtual void InitFromBundle(IMvxBundle parameters) { }

        public virtual void Start() { }
    }

    public interface IMvxCommand : ICommand { }

    public class MvxCommand : IMvxCommand
    {
        private readonly Action _execute;
        public MvxCommand(Action execute) { _execute = execute; }
        /// <summary>
        /// Handlers added here are dropped, so nothing is told when a command's state changes.
        /// MvvmCross commands keep their subscribers and raise this event through
        /// RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => _execute();
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> _execute;
        public MvxCommand(Action<T> execute) { _execute = execute; }
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => _execute((T)parameter);
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null) => ShowViewModel<TViewModel>();
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize() { }

        /// <summary>The concrete classes of the application's own assembly.</summary>
        protected IEnumerable<Type> CreatableTypes() =>
            GetType().Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel =>
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
    }
}
