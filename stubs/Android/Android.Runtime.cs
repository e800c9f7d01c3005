// Stand-in for Android.Runtime of Xamarin.Android: the Java object interface, JNI array access, casts and resource id updates.
using System;
using System.Linq;

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class JNIEnv
    {
        /// <summary>The elements of the Java array behind the handle.</summary>
        public static T[] GetArray<T>(IntPtr array_ptr)
        {
            var items = (Array)Java.Lang.Object.FromHandle(array_ptr).Value;
            return items.Cast<object>().Select(item => item is T value ? value : (T)(object)new Java.Lang.Object(item)).ToArray();
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class ResourceIdManager
    {
        /// <summary>Xamarin copies the app's ids into its libraries' Resource classes here; no library needs them on this host.</summary>
        public static void UpdateIdValues() { }
    }
}
