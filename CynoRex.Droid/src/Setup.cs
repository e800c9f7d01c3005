using Android.Content;
using Android.Widget;
using CynoRex.Services.DataBase.DBServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;

namespace CynoRex.Droid
{
    /// <summary>
    /// MvvmCross's Android setup: creates the core app and, before the login screen starts, registers the
    /// core's own services, shows the errors the view models report as toasts and opens the database with every table.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override MvxApplication CreateApp()
        {
            return new App();
        }

        protected override void InitializeLastChance()
        {
            CynoRex.Core.Setup.Initialize();
            Mvx.Resolve<IErrorSource>().ErrorReported += (sender, e) => Toast.MakeText(ApplicationContext, e.Message, ToastLength.Long).Show();
            DBHelperServices.OpenDataBase();
            base.InitializeLastChance();
        }
    }
}
