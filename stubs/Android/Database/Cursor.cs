// Stand-in for Android.Database: ICursor over rows held in memory (MatrixCursor).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        byte[] GetBlob(int columnIndex);
        void Close();
    }

    public partial class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows = new List<object[]>();

        public MatrixCursor(string[] columnNames) { columns = columnNames; }
        public void AddRow(object[] columnValues) { rows.Add(columnValues); }

        public int Count => rows.Count;
        public int Position { get; private set; } = -1;
        public bool IsClosed { get; private set; }
        public bool MoveToFirst() { return MoveToPosition(0); }
        public bool MoveToNext() { return MoveToPosition(Position + 1); }
        public bool MoveToPosition(int position)
        {
            Position = Math.Max(-1, Math.Min(position, rows.Count));
            return Position >= 0 && Position < rows.Count;
        }

        public int GetColumnIndex(string columnName) { return Array.IndexOf(columns, columnName); }
        public int GetColumnIndexOrThrow(string columnName)
        {
            int i = GetColumnIndex(columnName);
            if (i < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            return i;
        }

        object Get(int columnIndex)
        {
            // A column index out of range raises IndexOutOfRangeException here rather than
            // Android's CursorIndexOutOfBoundsException.
            if (Position < 0 || Position >= rows.Count) throw new CursorIndexOutOfBoundsException(Position, rows.Count);
            return rows[Position][columnIndex];
        }

        public string GetString(int columnIndex)
        {
            var v = Get(columnIndex);
            // A byte[] value gives null here, while Android's MatrixCursor returns the value's
            // toString().
            return v == null ? null : v is byte[] ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// A value that is not a byte[] gives null here, where Android's cast throws
        /// ClassCastException.
        /// </summary>
        public byte[] GetBlob(int columnIndex) { return Get(columnIndex) as byte[]; }
        public void Close() { IsClosed = true; }
        public override void Dispose() { Close(); }
    }

    public partial class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException
    {
        public CursorIndexOutOfBoundsException(int index, int size) : base("Index " + index + " requested, with a size of " + size) { }
    }
}

// The app imports Android.Database.Sqlite and calls nothing of it; one class keeps the namespace in the assembly.
namespace Android.Database.Sqlite
{
    public partial class SQLiteOpenHelper : Java.Lang.Object { }
}
