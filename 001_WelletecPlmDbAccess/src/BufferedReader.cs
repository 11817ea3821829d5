/*
 * Copies every row of a data reader's current result set into memory when constructed, then serves
 * those rows through the DbDataReader API so they can be read again after Reset. Column names,
 * types, the name-to-ordinal map and the schema table are captured once. Rows are object arrays in
 * ordinal order. Read moves a cursor that starts before the first row, and every value accessor
 * goes through CurrentRow, which throws until Read has moved the cursor onto a row. DbBulkLoader
 * and DbQuery use it to replay already consumed data to logging and to event handlers.
 */
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Welletec.Plm.DbAccess;

/// <summary> Данный класс сочитывает данные из источника данных и занимает реляционной таблице в памяти, позволяя далее с ней работать. </summary>
public class BufferedReader : DbDataReader
{
    /// <summary>
    /// Each entry is one row's values in ordinal order, always FieldCount long.
    /// </summary>
    private readonly List<object[]> _rows = new List<object[]>();
    private readonly Type[] _fieldTypes;
    private readonly Dictionary<string, int> _ordinals;
    private readonly string[] _fieldNames;
    private readonly DataTable _schemaTable;
    private bool _isClosed;
    private int _currentIndex;

    /// <summary> Создать экземпляр объекта. </summary>
    /// <param name="reader"> Источник данных для заполнения таблицы.</param>
    public BufferedReader(IDataReader reader)
    {
        FieldCount = reader.FieldCount;
        var indexes = Enumerable.Range(0, reader.FieldCount);
        _fieldTypes = indexes.Select(reader.GetFieldType).ToArray();
        _fieldNames = indexes.Select(reader.GetName).ToArray();
        // Name lookup ignores case. When several source columns share a name, differing at most
        // by case, the name maps to the first of them.
        _ordinals = indexes.GroupBy(reader.GetName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        // The schema is taken before any row is read and is returned unchanged by GetSchemaTable;
        // the null-forgiving operator assumes the source supplies one.
        _schemaTable = reader.GetSchemaTable()!;
        // Only the source's current result set is copied; NextResult is never called on it, and it
        // is left at the end of that set without being closed here.
        while (reader.Read())
        {
            var row = new object[FieldCount];
            reader.GetValues(row);
            _rows.Add(row);
        }

        // Puts the cursor before the first row, so callers must call Read before reading values.
        Reset();
    }

    /// <summary> Сбросить чтение таблицы. Таблица будет с начала </summary>
    public void Reset()
    {
        _currentIndex = -1;
        // Clearing the closed flag lets a reader that a consumer has closed be replayed; DbQuery
        // relies on this by calling Reset before each FetchingCompleted handler.
        _isClosed = false;
    }

    /// <inheritdoc cref="DbDataReader.Close" />
    public override void Close()
    {
        base.Close();
        _isClosed = true;
    }

    /// <inheritdoc />
    public override DataTable GetSchemaTable()
    {
        return _schemaTable;
    }

    /// <inheritdoc />
    public override object this[int ordinal] => GetValue(ordinal);

    /// <inheritdoc />
    public override object this[string name] => GetValue(GetOrdinal(name));

    /// <inheritdoc />
    public override int Depth => 0;

    /// <inheritdoc />
    public override int FieldCount { get; }

    /// <inheritdoc />
    public override bool HasRows => _rows.Count > 0;

    /// <inheritdoc />
    public override bool IsClosed => _isClosed;

    /// <inheritdoc />
    public override int RecordsAffected => 0;

    /// <inheritdoc />
    public override IEnumerator GetEnumerator()
    {
        // The enumerator walks the rows by calling Read, so it starts from the current cursor
        // position.
        return new DbEnumerator(this);
    }

    /// <inheritdoc />
    public override string GetName(int ordinal)
    {
        return _fieldNames[ordinal];
    }

    /// <inheritdoc />
    public override Type GetFieldType(int ordinal)
    {
        return _fieldTypes[ordinal];
    }

    /// <inheritdoc />
    public override string GetDataTypeName(int ordinal)
    {
        // Returns the CLR type name, e.g. "Int32", not a server-specific type name.
        return GetFieldType(ordinal).Name;
    }

    /// <inheritdoc />
    public override int GetOrdinal(string name)
    {
        // The lookup is case-insensitive, and an unknown name throws KeyNotFoundException from the
        // dictionary.
        return _ordinals[name];
    }

    /// <inheritdoc />
    public override object GetValue(int ordinal)
    {
        // An ordinal outside 0..FieldCount-1 is reported as InvalidOperationException rather than
        // an index exception.
        if (ordinal < 0 || CurrentRow.Length <= ordinal)
        {
            throw new InvalidOperationException();
        }

        return CurrentRow[ordinal];
    }

    /// <inheritdoc />
    public override int GetValues(object[] values)
    {
        // Copies only as many values as both sides hold: a 2-element array against 5 fields
        // receives the first 2 values and returns 2.
        var valuesToReadCount = Math.Min(values.Length, FieldCount);
        Array.Copy(CurrentRow, values, valuesToReadCount);
        return valuesToReadCount;
    }

    /// <inheritdoc />
    public override bool IsDBNull(int ordinal)
    {
        // A stored null also counts as DBNull, so both read as database null.
        return (GetValue(ordinal) ?? DBNull.Value) == DBNull.Value;
    }

    /// <inheritdoc />
    public override bool NextResult()
    {
        // There is only ever one buffered result set.
        return false;
    }

    /// <inheritdoc />
    public override bool Read()
    {
        // Stops once the cursor sits on the last row: with 3 rows the cursor goes -1→0→1→2, and at
        // 2 the difference 3−2 equals 1, so Read returns false.
        if (_rows.Count - _currentIndex == 1)
        {
            return false;
        }

        _currentIndex++;
        return true;
    }

    private object[] CurrentRow
    {
        get
        {
            // Before the first Read the index is -1, so any value access throws
            // InvalidOperationException.
            CheckState();
            return _rows[_currentIndex];
        }
    }

    private void CheckState()
    {
        if (_currentIndex < 0 || _currentIndex > _rows.Count)
        {
            throw new InvalidOperationException();
        }
    }

    #region Casts

    /// <inheritdoc />
    public override bool GetBoolean(int ordinal)
    {
        // These accessors unbox, so the stored value must be exactly the requested type; a DBNull
        // or, for example, an int read through GetInt64 throws InvalidCastException.
        return (bool)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override byte GetByte(int ordinal)
    {
        return (byte)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override char GetChar(int ordinal)
    {
        return (char)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override DateTime GetDateTime(int ordinal)
    {
        return (DateTime)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override decimal GetDecimal(int ordinal)
    {
        return (decimal)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override double GetDouble(int ordinal)
    {
        return (double)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override float GetFloat(int ordinal)
    {
        return (float)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override Guid GetGuid(int ordinal)
    {
        return (Guid)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override short GetInt16(int ordinal)
    {
        return (short)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override int GetInt32(int ordinal)
    {
        return (int)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override long GetInt64(int ordinal)
    {
        return (long)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override string GetString(int ordinal)
    {
        return (string)GetValue(ordinal);
    }

    /// <inheritdoc />
    public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length)
    {
        // Streaming reads of byte or char ranges are not supported by the buffered rows.
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length)
    {
        throw new NotSupportedException();
    }

    #endregion
}
