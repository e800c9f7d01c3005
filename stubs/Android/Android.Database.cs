// Stand-in for Android.Database of Xamarin.Android: the cursor a content query returns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Database
{
    /// <summary>
    /// Query results are served from rows held in memory; the cursor walks them by a position that
    /// starts at -1, and moving past the last row parks it at the row count.
    /// </summary>
    public interface ICursor : Android.Runtime.IJavaObject
    {
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        bool MoveToNext();
        string GetString(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }

    /// <summary>The rows a query found, a value for each of its columns; it starts before the first row.</summary>
    internal sealed class RowsCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly object[][] _rows;
        private int _position = -1;

        public RowsCursor(string[] columns, IEnumerable<object[]> rows) { _columns = columns; _rows = rows.ToArray(); }

        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

        public int GetColumnIndexOrThrow(string columnName) =>
            GetColumnIndex(columnName) is int index && index >= 0 ? index : throw new ArgumentException("column '" + columnName + "' does not exist");

        public bool MoveToFirst() => MoveTo(0);

        public bool MoveToNext() => MoveTo(_position + 1);

        private bool MoveTo(int position)
        {
            _position = Math.Min(position, _rows.Length);
            return _position < _rows.Length;
        }

        public string GetString(int columnIndex) => At(columnIndex)?.ToString();

        public long GetLong(int columnIndex) => Convert.ToInt64(At(columnIndex));

        private object At(int columnIndex) => _position >= 0 && _position < _rows.Length ? _rows[_position][columnIndex]
            : throw new InvalidOperationException("Index " + _position + " requested, with a size of " + _rows.Length);

        public void Close() { }
    }
}
