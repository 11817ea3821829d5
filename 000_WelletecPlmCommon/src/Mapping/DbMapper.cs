using System.Data;
using System.Globalization;
using System.Reflection;

namespace Welletec.Plm.Common.Mapping;

/// <summary>
/// Maps reader rows to objects: each column goes to the writable property whose [Column] name, or
/// else whose own name, equals the column name ignoring case. Columns without a property are
/// skipped; NULL leaves the property at its default.
/// </summary>
public static class DbMapper
{
   public static List<T> MapToList<T>(this IDataReader reader)
   {
      var properties = new PropertyInfo[reader.FieldCount];
      for (int i = 0; i < reader.FieldCount; i++)
         properties[i] = FindProperty(typeof(T), reader.GetName(i));

      var result = new List<T>();
      var values = new object[reader.FieldCount];
      while (reader.Read())
      {
         var item = Activator.CreateInstance<T>();
         reader.GetValues(values);
         for (int i = 0; i < values.Length; i++)
         {
            if (properties[i] != null && values[i] != null && values[i] != DBNull.Value)
               properties[i].SetValue(item, ConvertValue(values[i], properties[i].PropertyType));
         }
         result.Add(item);
      }

      return result;
   }

   public static IEnumerable<T> MapToEnumerable<T>(this IDataReader reader) => MapToList<T>(reader);

   /// <summary> The column name of a property: its [Column] name, or else the property name. </summary>
   internal static string ColumnName(PropertyInfo property)
   {
      return property.GetCustomAttribute<ColumnAttribute>()?.Name ?? property.Name;
   }

   private static PropertyInfo FindProperty(Type type, string column)
   {
      var candidates = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
         .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0
                     && string.Equals(ColumnName(p), column, StringComparison.OrdinalIgnoreCase))
         .ToList();
      return candidates.FirstOrDefault(p => p.IsDefined(typeof(ColumnAttribute))) ?? candidates.FirstOrDefault();
   }

   private static object ConvertValue(object value, Type type)
   {
      type = Nullable.GetUnderlyingType(type) ?? type;
      if (type.IsInstanceOfType(value))
         return value;
      if (type.IsEnum)
         return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
      if (type == typeof(Guid))
         return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
      return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
   }
}
