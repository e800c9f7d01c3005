/*
 * Flips a bound Boolean so a view can bind to the opposite of a view-model flag.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace CynoRex.ValueConverters
{
	public class InverseBoolValueConverter : MvxValueConverter<Boolean,Boolean>
	{
		protected override Boolean Convert(Boolean value, Type targetType, object parameter, CultureInfo culture)
		{
			return !value;
		}

	}
}
