// Stand-in for Android.Text, Android.Text.Method and Android.Text.Util of Xamarin.Android: input types, movement methods and links.
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2, NumberVariationPassword = 16 }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        private LinkMovementMethod() { }

        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Util
{
    public static class Linkify
    {
        /// <summary>Links are only drawn, so the text keeps its value; true when the pattern occurs in it.</summary>
        public static bool AddLinks(Android.Widget.TextView text, Java.Util.Regex.Pattern pattern, string scheme) =>
            System.Text.RegularExpressions.Regex.IsMatch(text.Text, pattern.ToString());
    }
}
