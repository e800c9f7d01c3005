/*
 * Sets up MvvmCross startup: services found by the "Services" name suffix become lazy singletons,
 * the login view model is the first screen, and one error object is registered under both error
 * interfaces. Errors reported through App therefore reach ErrorReported subscribers on the main
 * thread.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using CynoRex.ViewModels.LoginPage;
using MvvmCross.Platform;

namespace CynoRex
{
	public class App : MvvmCross.Core.ViewModels.MvxApplication
	{
		public override void Initialize()
		{
			CreatableTypes()
				.EndingWith("Services")
				.AsInterfaces()
				.RegisterAsLazySingleton();

			RegisterAppStart<LoginViewModel>();

			var instance = new ErrorApplicationObject();
			Mvx.RegisterSingleton<IErrorReporter>(instance);
			Mvx.RegisterSingleton<IErrorSource>(instance);
		}
		public void ReportError(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
	}

	public class ErrorApplicationObject : MvvmCross.Platform.Core.MvxMainThreadDispatchingObject, IErrorReporter, IErrorSource
	{
		#region IErrorReporter implementation

		public void ReportError(string error)
		{
			if (ErrorReported == null)
				return;


			InvokeOnMainThread(() =>
				{
					// Checked again because a handler can be removed between queuing and running.
					if (ErrorReported != null)
						ErrorReported(this, new ErrorEventArgs(error));
				});
		}

		#endregion

		#region IErrorSource implementation

		public event EventHandler<ErrorEventArgs> ErrorReported;

		#endregion
	}
}
