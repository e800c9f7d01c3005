// Stand-in for the Java types Xamarin.Android binds (Java.Lang, Java.IO, Java.Util.Regex), over .NET.
namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    /// <summary>A file or folder path, over System.IO.</summary>
    public class File : Java.Lang.Object
    {
        private readonly string _path;

        public File(string path) { _path = path; }

        public bool Exists() => System.IO.File.Exists(_path) || System.IO.Directory.Exists(_path);

        public bool Delete()
        {
            if (System.IO.File.Exists(_path)) { System.IO.File.Delete(_path); return true; }
            if (System.IO.Directory.Exists(_path)) { System.IO.Directory.Delete(_path); return true; }
            return false;
        }
    }
}

namespace Java.Util.Regex
{
    /// <summary>A compiled pattern, over .NET's regular expressions.</summary>
    public class Pattern : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _regex;

        private Pattern(string regex) { _regex = new System.Text.RegularExpressions.Regex(@"\A(?:" + regex + @")\z"); }

        public static Pattern Compile(string regex) => new Pattern(regex);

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
