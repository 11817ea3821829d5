using System.Data;

namespace Welletec.Plm.Common.Mapping;

/// <summary> One column of a <see cref="TypeMapping{T}"/>: its name, database type and how to read it from an item. </summary>
public class ColumnMapping<T>
{
   public string Name { get; init; }

   public DbType ColumnType { get; init; }

   public bool AllowNulls { get; init; }

   public bool IsUnicode { get; init; }

   /// <summary> The CLR type of the values (Nullable unwrapped). </summary>
   public Type ValueType { get; init; }

   public Func<T, object> Getter { get; init; }
}
