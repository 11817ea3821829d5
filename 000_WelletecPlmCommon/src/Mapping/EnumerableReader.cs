namespace Welletec.Plm.Common.Mapping;

/// <summary> Reads a collection as a table with the columns of a <see cref="TypeMapping{T}"/>. </summary>
public class EnumerableReader<T> : ValuesReader
{
   private readonly IEnumerator<T> _items;
   private readonly TypeMapping<T> _mapping;

   public EnumerableReader(ICollection<T> collection, TypeMapping<T> mapping)
      : base(mapping.Columns.Select(c => c.Name).ToArray(), mapping.Columns.Select(c => c.ValueType).ToArray())
   {
      _items = collection.GetEnumerator();
      _mapping = mapping;
   }

   protected override bool ReadRow(object[] values)
   {
      if (!_items.MoveNext())
         return false;
      for (int i = 0; i < values.Length; i++)
         values[i] = _mapping.Columns[i].Getter(_items.Current) ?? DBNull.Value;
      return true;
   }

   protected override void Dispose(bool disposing)
   {
      if (disposing)
         _items.Dispose();
      base.Dispose(disposing);
   }
}

public static class EnumerableReader
{
   /// <summary> A reader with a column for each public property of T (named by [Column] or the property name). </summary>
   public static EnumerableReader<T> Create<T>(IEnumerable<T> collection)
   {
      return new EnumerableReader<T>(collection as ICollection<T> ?? collection.ToList(), TypeMapping<T>.FromProperties());
   }

   public static EnumerableReader<T> Create<T>(IEnumerable<T> collection, Func<TypeMapping<T>, TypeMapping<T>> mapping)
   {
      return new EnumerableReader<T>(collection as ICollection<T> ?? collection.ToList(), mapping(new TypeMapping<T>()));
   }
}
