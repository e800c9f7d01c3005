/*
 * Binds a message type name to a command that, when executed, builds that message and publishes it
 * through the MvvmCross messenger.
 */
using System;
using System.Globalization;

using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.Converters;

namespace CynoRex.ValueConverters
{
	public class CommandToMessageValueConverter : MvxValueConverter<string, ICommand>
	{
		protected override ICommand Convert(string typeName, Type targetType, object parameter, CultureInfo culture)
		{
			// return a new MvxCommand that will only attempt to publish a messge when executed
			return new MvxCommand(() =>
			{
				var messenger = Mvx.Resolve<IMvxMessenger>();
				// The sender is this converter and the payload is the binding parameter, so the
				// type needs a matching two-argument constructor.
				var action = (MvxMessage) Activator.CreateInstance(Type.GetType(typeName), new object[]{
					this,
					parameter
				});
				messenger.Publish(action);
			});
		}
	}
}
