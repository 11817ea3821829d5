/*
 * Reads every row of a source IDataReader into memory when it is built, together with its field
 * names, field types and schema table. It then serves those rows as a forward-only DbDataReader,
 * and Reset rewinds it so the same rows can be read again. Only the source's current result set is
 * kept: NextResult always returns false, and Depth and RecordsAffected are always 0. Reading a
 * value before the first Read throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Welletec.Plm.DbAccess;

public class BufferedReader : DbDataReader
{
    private readonly Type[] _fieldTypes;
    private readonly Dictionary<string, int> _ordinals;
    private readonly string[] _fieldNames;
    private readonly DataTable _schemaTable;
    /// <summary>
    /// Holds one array per source row, each FieldCount long and filled by the source's GetValues.
    /// </summary>
    private readonly List<object[]> _rows = new List<object[]>();

    private bool _isClosed;
    /// <summary>
    /// This is -1 before the first Read; after that it indexes into _rows.
    /// </summary>
    private int _currentIndex;

    public BufferedReader(IDataReader reader)
    {
        FieldCount = reader.FieldCount;
        var range = Enumerable.Range(0, reader.FieldCount);
        _fieldTypes = range.Select(reader.GetFieldType).ToArray();
        _fieldNames = range.Select(reader.GetName).ToArray();
        // Column lookup by name ignores case; a duplicate column name maps to its first column.
        _ordinals = range.GroupBy(reader.GetName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        _schemaTable = reader.GetSchemaTable();
        // Drains the source's current result set, so the caller cannot read those rows from the
        // source again.
        while (reader.Read())
        {
            var row = new object[FieldCount];
            reader.GetValues(row);
            _rows.Add(row);
        }

        // Sets the index to -1, so the first Read moves to row 0.
        Reset();
    }

    public void Reset()
    {
        // Also clears the closed flag, so a reader that its consumer has closed can be replayed.
        _currentIndex = -1;
        _isClosed = false;
    }

    public override void Close()
    {
        base.Close();
        _isClosed = true;
    }

    public override DataTable GetSchemaTable() => _schemaTable;

    public override object this[int ordinal] { get { return GetValue(ordinal); } }
    public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
    public override int Depth { get { return 0; } }
    public override int FieldCount { get; }
    public override bool HasRows { get { return _rows.Count > 0; } }
    public override bool IsClosed { get { return _isClosed; } }
    public override int RecordsAffected { get { return 0; } }

    public override System.Collections.IEnumerator GetEnumerator() => new DbEnumerator(this);
    public override string GetName(int ordinal) => _fieldNames[ordinal];
    public override Type GetFieldType(int ordinal) => _fieldTypes[ordinal];
    public override string GetDataTypeName(int ordinal) => GetFieldType(ordinal).Name;
    /// <summary>
    /// Matching ignores case. An unknown name throws KeyNotFoundException from the dictionary
    /// indexer.
    /// </summary>
    public override int GetOrdinal(string name) => _ordinals[name];

    public override object GetValue(int ordinal)
    {
        // A negative ordinal, or one at or past the row length, throws InvalidOperationException
        // rather than an index exception.
        if (ordinal < 0 || CurrentRow.Length <= ordinal)
            throw new InvalidOperationException();

        return CurrentRow[ordinal];
    }

    public override int GetValues(object[] values)
    {
        var c = Math.Min(values.Length, FieldCount);
        Array.Copy(CurrentRow, values, c);

        return c;
    }

    public override bool IsDBNull(int ordinal)
    {
        // Both a null value and DBNull.Value count as null.
        return (GetValue(ordinal) ?? DBNull.Value) == DBNull.Value;
    }

    public override bool NextResult() => false;

    public override bool Read()
    {
        // Example with 3 rows: the index moves -1, 0, 1, 2. At 2, the test 3 - 2 == 1 holds, so
        // Read returns false and the index stays on the last row.
        if (_rows.Count - _currentIndex == 1)
            return false;

        ++_currentIndex;

        return true;
    }

    private object[] CurrentRow
    {
        get
        {
            CheckState();
            return _rows[_currentIndex];
        }
    }

    private void CheckState()
    {
        // This is what makes value access before the first Read throw.
        if (_currentIndex < 0 || _currentIndex > _rows.Count)
            throw new InvalidOperationException();
    }

    /// <summary>
    /// These getters unbox directly, so DBNull, or a boxed value of another type such as an int
    /// read with GetInt64, throws InvalidCastException.
    /// </summary>
    public override bool GetBoolean(int ordinal) => (bool)GetValue(ordinal);
    public override byte GetByte(int ordinal) => (byte)GetValue(ordinal);
    public override char GetChar(int ordinal) => (char)GetValue(ordinal);
    public override DateTime GetDateTime(int ordinal) => (DateTime)GetValue(ordinal);
    public override decimal GetDecimal(int ordinal) => (decimal)GetValue(ordinal);
    public override double GetDouble(int ordinal) => (double)GetValue(ordinal);
    public override float GetFloat(int ordinal) => (float)GetValue(ordinal);
    public override Guid GetGuid(int ordinal) => (Guid)GetValue(ordinal);
    public override short GetInt16(int ordinal) => (short)GetValue(ordinal);
    public override int GetInt32(int ordinal) => (int)GetValue(ordinal);
    public override long GetInt64(int ordinal) => (long)GetValue(ordinal);
    public override string GetString(int ordinal) => (string)GetValue(ordinal);
    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => throw new NotImplementedException();
    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => throw new NotImplementedException();
}
