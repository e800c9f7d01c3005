// Stand-in for Android.Util of Xamarin.Android: the log, written to the trace listeners, and the attribute set views are built with.
using System.Diagnostics;

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        public static int Warn(string tag, string msg) => Write("W", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);

        private static int Write(string priority, string tag, string msg)
        {
            Trace.WriteLine(priority + "/" + tag + ": " + msg);
            return msg?.Length ?? 0;
        }
    }

    /// <summary>The attributes a layout file gives a view.</summary>
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        string GetAttributeValue(string namespaceUri, string name);
    }
}
