/*
 * Maps a colour name from a binding to a fixed opaque colour by exact, case-sensitive comparison
 * against nine names, with white for anything else, including null.
 */
using System;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Color;
using MvvmCross.Platform.UI;
using System.Globalization;
using System.Net.Http.Headers;

namespace CynoRex.ValueConverters
{
	public class ContrastColorConverter : MvxColorValueConverter<String>
	{
		/// <summary>
		/// Returns 255 minus the largest argument, with 0 as the floor for the maximum: (10, 200,
		/// 30) gives 55, and no arguments gives 255.
		/// </summary>
		static int SimpleContrast(params int[] value)
		{
			var max = 0;

			foreach (var i in value)
			{
				if (i > max)
				{
					max = i;
				}
			}

			return 255 - max;
		}

		/// <summary>
		/// Components are red, green, blue and alpha, and alpha 255 is fully opaque.
		/// </summary>
		MvxColor blueColor= new MvxColor(51,153,255,255);
		MvxColor yellowColor = new MvxColor(255,215,0,255);
		MvxColor orangeColor = new MvxColor(255,128,0,255);
		MvxColor pinkColor = new MvxColor(204,0,204,255);
		MvxColor greenColor = new MvxColor(0,204,0,255);
		MvxColor redColor = new MvxColor(255,0,0,255);
		MvxColor whiteColor = new MvxColor (255, 255, 255,255);
		MvxColor magnetaColor=new MvxColor(255,0,255,255);
		MvxColor Midnibluecolor=new MvxColor(25,25,112,255);
		MvxColor olivecolor=new MvxColor(128,128,0,255);

		protected override MvxColor Convert (String value, object parameter, CultureInfo culture)
		{
			if (value == "Blue")
            {
			   return blueColor;
		    }
			else if (value == "Yellow")
			{
				return yellowColor;
			}
			else if (value == "Magenta")
			{
				return magnetaColor;
			}
			else if (value == "Orange")
			{
				return orangeColor;
			}
			else if (value == "Pink")
			{
				return pinkColor;
			}
			else if (value == "Green")
			{
				return greenColor;
			}
			else if (value == "MidnightBlue")
			{
				return Midnibluecolor;
			}
			else if (value == "Red")
			{
				return redColor;
			}
			else if (value == "Olive")
			{
				return olivecolor;
			}
			else
			{
				// Any unmatched or differently cased name, such as "blue", falls back to white.
				return whiteColor;
			}
		}
	}
}
