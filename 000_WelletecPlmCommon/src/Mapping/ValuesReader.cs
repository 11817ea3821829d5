/*
 * Adapts a row source to DbDataReader. A subclass gives the column names and types up front and
 * fills one shared buffer on each Read, and every getter reads from that buffer. Most typed
 * getters convert with Convert.To*, so a boxed int can be read with GetInt64; GetGuid and GetBytes
 * cast instead. The schema table is built from the names, the types and the two virtual hooks.
 */
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Welletec.Plm.Common.Mapping;

/// <summary>
/// A forward-only reader of one result set whose rows a subclass fills as object arrays (DBNull for
/// NULL). Names are looked up ignoring case.
/// </summary>
public abstract class ValuesReader : DbDataReader
{
   private readonly string[] _names;
   private readonly Type[] _types;
   /// <summary>
   /// One buffer is reused for every row, so each Read overwrites the values of the previous row.
   /// Callers that need to keep a row copy it out with GetValues.
   /// </summary>
   private readonly object[] _values;
   /// <summary>
   /// Once Close sets this, Read returns false without asking the subclass for more rows.
   /// </summary>
   private bool _closed;

   protected ValuesReader(string[] names, Type[] types)
   {
      _names = names;
      _types = types;
      _values = new object[names.Length];
   }

   /// <summary> Fills the values of the next row; false at the end. </summary>
   protected abstract bool ReadRow(object[] values);

   /// <summary> Whether the column holds long data (a memo or blob). </summary>
   protected virtual bool IsLong(int ordinal) => false;

   /// <summary> The column size for the schema table; -1 when not known. </summary>
   protected virtual int ColumnSize(int ordinal) => -1;

   public override bool Read() => !_closed && ReadRow(_values);

   public override int FieldCount => _names.Length;
   public override string GetName(int ordinal) => _names[ordinal];
   public override Type GetFieldType(int ordinal) => _types[ordinal];
   public override string GetDataTypeName(int ordinal) => _types[ordinal].Name;

   public override int GetOrdinal(string name)
   {
      int i = Array.FindIndex(_names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
      // An unknown name throws IndexOutOfRangeException. When two names differ only by case, the
      // first one wins.
      return i >= 0 ? i : throw new IndexOutOfRangeException(name);
   }

   public override object GetValue(int ordinal) => _values[ordinal];

   public override int GetValues(object[] values)
   {
      // Copies as many values as both arrays can hold. For example, a 3-element array against 5
      // columns gets the first 3 values, and the method returns 3.
      int n = Math.Min(values.Length, _values.Length);
      Array.Copy(_values, values, n);
      return n;
   }

   public override object this[int ordinal] => GetValue(ordinal);
   public override object this[string name] => GetValue(GetOrdinal(name));
   /// <summary>
   /// Null also counts as DBNull, which covers a slot that a subclass left unset.
   /// </summary>
   public override bool IsDBNull(int ordinal) => _values[ordinal] == null || _values[ordinal] == DBNull.Value;

   public override bool GetBoolean(int ordinal) => Convert.ToBoolean(_values[ordinal]);
   public override byte GetByte(int ordinal) => Convert.ToByte(_values[ordinal]);
   public override char GetChar(int ordinal) => Convert.ToChar(_values[ordinal]);
   public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(_values[ordinal]);
   public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(_values[ordinal]);
   public override double GetDouble(int ordinal) => Convert.ToDouble(_values[ordinal]);
   public override float GetFloat(int ordinal) => Convert.ToSingle(_values[ordinal]);
   public override Guid GetGuid(int ordinal) => (Guid)_values[ordinal];
   public override short GetInt16(int ordinal) => Convert.ToInt16(_values[ordinal]);
   public override int GetInt32(int ordinal) => Convert.ToInt32(_values[ordinal]);
   public override long GetInt64(int ordinal) => Convert.ToInt64(_values[ordinal]);
   public override string GetString(int ordinal) => Convert.ToString(_values[ordinal]);

   public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
   {
      var data = (byte[])_values[ordinal];
      if (buffer == null)
         return data.Length;
      // Copies the bytes left after dataOffset, capped at length and never negative. For example,
      // 10 bytes with offset 8 and length 5 copies 2. A null buffer asks for the total length
      // instead.
      int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
      Array.Copy(data, dataOffset, buffer, bufferOffset, n);
      return n;
   }

   public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
   {
      var data = GetString(ordinal);
      if (buffer == null)
         return data.Length;
      // Uses the same rule as GetBytes, applied to the text that GetString gives for the column.
      int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
      data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
      return n;
   }

   public override DataTable GetSchemaTable()
   {
      var table = new DataTable("SchemaTable");
      table.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
      table.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
      table.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
      table.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
      table.Columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool));
      table.Columns.Add(SchemaTableColumn.IsLong, typeof(bool));
      // AllowDBNull is reported as true for every column, whatever the data holds.
      for (int i = 0; i < _names.Length; i++)
         table.Rows.Add(_names[i], i, ColumnSize(i), _types[i], true, IsLong(i));
      return table;
   }

   /// <summary>
   /// HasRows is reported as true even when ReadRow gives no row at all.
   /// </summary>
   public override bool HasRows => true;
   public override bool IsClosed => _closed;
   public override int RecordsAffected => -1;
   public override int Depth => 0;
   public override bool NextResult() => false;
   /// <summary>
   /// Close only marks the reader as closed; Dispose is what frees the subclass's resources.
   /// </summary>
   public override void Close() => _closed = true;
   public override IEnumerator GetEnumerator() => new DbEnumerator(this);
}
