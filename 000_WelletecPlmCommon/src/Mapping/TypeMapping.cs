/*
 * Builds the ordered list of columns that EnumerableReader reads from items of T, each with a
 * name, database type, nullability, value type and getter. Columns come either from chained Map
 * calls, each adding one column and returning the same mapping, or from FromProperties, which adds
 * one column per public readable, non-indexed property in the order GetProperties returns them.
 */
using System.Data;
using System.Reflection;

namespace Welletec.Plm.Common.Mapping;

/// <summary> The columns that items of T give when read as a table, in order. </summary>
public class TypeMapping<T>
{
   private readonly List<ColumnMapping<T>> _columns = new();

   public IReadOnlyList<ColumnMapping<T>> Columns => _columns;

   /// <summary>
   /// ValueType drops Nullable, so a Func&lt;T, int?&gt; column reports int. The getter's result is
   /// boxed to object, and EnumerableReader turns a null result into DBNull.
   /// </summary>
   public TypeMapping<T> Map<TValue>(string name, Func<T, TValue> getter, DbType columnType, bool allowNulls = true, bool isUnicode = true)
   {
      _columns.Add(new ColumnMapping<T>
      {
         Name = name,
         ColumnType = columnType,
         AllowNulls = allowNulls,
         IsUnicode = isUnicode,
         ValueType = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue),
         Getter = x => getter(x),
      });
      return this;
   }

   /// <summary>
   /// The same as the Map above, with the name given last.
   /// </summary>
   public TypeMapping<T> Map<TValue>(Func<T, TValue> getter, DbType columnType, bool allowNulls, bool isUnicode, string name)
   {
      return Map(name, getter, columnType, allowNulls, isUnicode);
   }

   /// <summary> A mapping of every public readable property of T, named as <see cref="DbMapper"/> names them. </summary>
   internal static TypeMapping<T> FromProperties()
   {
      var mapping = new TypeMapping<T>();
      foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
         // Write-only properties and indexers are skipped, since GetValue needs a getter and no
         // index.
         if (!p.CanRead || p.GetIndexParameters().Length > 0)
            continue;
         var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
         // AllowNulls is true for reference types and Nullable<>: int gives false, while int? and
         // string give true. byte[] and Guid are checked first because their TypeCode is Object.
         mapping._columns.Add(new ColumnMapping<T>
         {
            Name = DbMapper.ColumnName(p),
            ColumnType = type == typeof(byte[]) ? DbType.Binary : type == typeof(Guid) ? DbType.Guid : ToDbType(Type.GetTypeCode(type)),
            AllowNulls = !p.PropertyType.IsValueType || type != p.PropertyType,
            IsUnicode = true,
            ValueType = type,
            Getter = x => p.GetValue(x),
         });
      }
      return mapping;
   }

   /// <summary>
   /// Any type code not listed, such as Char, UInt32 or Object, maps to DbType.Object.
   /// </summary>
   private static DbType ToDbType(TypeCode code) => code switch
   {
      TypeCode.Boolean => DbType.Boolean,
      TypeCode.Byte => DbType.Byte,
      TypeCode.Int16 => DbType.Int16,
      TypeCode.Int32 => DbType.Int32,
      TypeCode.Int64 => DbType.Int64,
      TypeCode.Single => DbType.Single,
      TypeCode.Double => DbType.Double,
      TypeCode.Decimal => DbType.Decimal,
      TypeCode.DateTime => DbType.DateTime,
      TypeCode.String => DbType.String,
      _ => DbType.Object,
   };
}
