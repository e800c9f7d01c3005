// Stand-in for the Java types Xamarin.Android binds (Java.Lang, Java.IO, Java.Text, Java.Util, Java.Util.Regex), over .NET.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Java.Lang
{
    /// <summary>The base of every bound Java object; it also boxes the numbers, strings and arrays Java wraps.</summary>
    public class Object : Android.Runtime.IJavaObject
    {
        internal readonly object Value;
        private GCHandle _handle;

        public Object() { }

        internal Object(object value) { Value = value; }

        /// <summary>A handle that leads back to this object (JNIEnv.GetArray reads arrays through it).</summary>
        public IntPtr Handle
        {
            get
            {
                lock (this) if (!_handle.IsAllocated) _handle = GCHandle.Alloc(this, GCHandleType.Weak);
                return GCHandle.ToIntPtr(_handle);
            }
        }

        internal static Object FromHandle(IntPtr handle) => (Object)GCHandle.FromIntPtr(handle).Target;

        public override string ToString() => Value?.ToString() ?? base.ToString();

        /// <summary>The Java array of the values, as an SMS broadcast's "pdus" extra holds its messages.</summary>
        public static Object FromArray<T>(T[] value) => new JavaArray(value);

        public static implicit operator Object(int value) => new Object(value);

        public static explicit operator int(Object value) => (int)value.Value;
    }

    /// <summary>A Java array; arrays are serializable in Java.</summary>
    internal sealed class JavaArray : Object, Java.IO.ISerializable
    {
        internal JavaArray(Array value) : base(value) { }
    }

    /// <summary>The base of the Java exceptions.</summary>
    public class Throwable : System.Exception
    {
        public Throwable(string message = null) : base(message) { }

        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.IO
{
    public interface ISerializable : Android.Runtime.IJavaObject { }

    /// <summary>A file or folder path, over System.IO.</summary>
    public class File : Java.Lang.Object
    {
        private readonly string _path;

        public File(string path) { _path = path; }

        /// <summary>The child in the parent folder; the child alone when there is no parent.</summary>
        public File(File parent, string child) { _path = parent == null ? child : System.IO.Path.Combine(parent._path, child); }

        public string Path => _path;

        public string AbsolutePath => System.IO.Path.GetFullPath(_path);

        public bool Exists() => System.IO.File.Exists(_path) || System.IO.Directory.Exists(_path);

        /// <summary>Creates the folder and its parents; false when it was already there.</summary>
        public bool Mkdirs()
        {
            if (Exists()) return false;
            System.IO.Directory.CreateDirectory(_path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(_path)) { System.IO.File.Delete(_path); return true; }
            if (System.IO.Directory.Exists(_path)) { System.IO.Directory.Delete(_path); return true; }
            return false;
        }

        /// <summary>Creates a new empty file named prefix, a random part and suffix in the folder.</summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var file = new File(directory, prefix + Guid.NewGuid().ToString("N").Substring(0, 12) + (suffix ?? ".tmp"));
            using (System.IO.File.Create(file._path)) { }
            return file;
        }

        public override string ToString() => _path;
    }

    public class IOException : Java.Lang.Throwable
    {
        public IOException(string message = null) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message = null) : base(message) { }
    }
}

namespace Java.Util
{
    /// <summary>A moment, as milliseconds since 1970 UTC.</summary>
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }

        public Date(long time) { Time = time; }

        public long Time { get; }
    }
}

namespace Java.Text
{
    public class ParseException : Java.Lang.Throwable
    {
        public ParseException(string message, int errorOffset) : base(message) { ErrorOffset = errorOffset; }

        public int ErrorOffset { get; }
    }

    public abstract class DateFormat : Java.Lang.Object
    {
        public abstract string Format(Java.Util.Date date);
    }

    /// <summary>Java's date patterns, turned into .NET's and formatted in the local time zone.</summary>
    public class SimpleDateFormat : DateFormat
    {
        private readonly string _format;

        public SimpleDateFormat(string pattern) { _format = ToDotNet(pattern); }

        public override string Format(Java.Util.Date date) =>
            DateTimeOffset.FromUnixTimeMilliseconds(date.Time).ToLocalTime().ToString(_format, CultureInfo.InvariantCulture);

        public Java.Util.Date Parse(string text)
        {
            if (!DateTime.TryParseExact(text, _format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var value))
                throw new ParseException("Unparseable date: \"" + text + "\"", 0);
            return new Java.Util.Date(new DateTimeOffset(value).ToUnixTimeMilliseconds());
        }

        private static string ToDotNet(string pattern)
        {
            var format = new StringBuilder();
            for (int i = 0; i < pattern.Length;)
            {
                char c = pattern[i];
                int run = 1;
                while (i + run < pattern.Length && pattern[i + run] == c) run++;
                if (c == '\'')
                {
                    int end = pattern.IndexOf('\'', i + 1);
                    if (end < 0) end = pattern.Length;
                    format.Append(end == i + 1 ? "\\'" : pattern.Substring(i, Math.Min(end + 1, pattern.Length) - i));
                    i = end + 1;
                    continue;
                }
                if ("yMdHhmsS".IndexOf(c) >= 0) format.Append(c == 'S' ? 'f' : c, run);
                else if (c == 'a') format.Append("tt");
                else if (c == 'E') format.Append(run >= 4 ? "dddd" : "ddd");
                else for (int k = 0; k < run; k++) format.Append('\\').Append(c);
                i += run;
            }
            return format.ToString();
        }
    }
}

namespace Java.Util.Regex
{
    /// <summary>A compiled pattern, over .NET's regular expressions.</summary>
    public class Pattern : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private readonly string _source;

        private Pattern(string regex)
        {
            _source = regex;
            _regex = new System.Text.RegularExpressions.Regex(@"\A(?:" + regex + @")\z");
        }

        public static Pattern Compile(string regex) => new Pattern(regex);

        public override string ToString() => _source;

        public Matcher Matcher(string input) => new Matcher(_regex, input);
    }

    public class Matcher : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private readonly string _input;

        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { _regex = regex; _input = input; }

        /// <summary>True when the whole input matches, as Java's matches() is.</summary>
        public bool Matches() => _regex.IsMatch(_input);
    }
}
