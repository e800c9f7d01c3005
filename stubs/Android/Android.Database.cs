// Stand-in for Android.Database of Xamarin.Android: the cursor a content query returns.
using System;

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        string GetString(int columnIndex);
    }

    /// <summary>One row whose data column ("_data") is a file path.</summary>
    internal sealed class PathCursor : Java.Lang.Object, ICursor
    {
        private readonly string _path;
        private bool _onRow;

        public PathCursor(string path) { _path = path; }

        public int GetColumnIndexOrThrow(string columnName) => columnName == "_data" ? 0 : throw new ArgumentException("column '" + columnName + "' does not exist");

        public bool MoveToFirst() => _onRow = _path != null;

        public string GetString(int columnIndex) => _onRow ? _path : throw new InvalidOperationException("Index -1 requested, with a size of " + (_path == null ? 0 : 1));
    }
}
