using System.Collections;

namespace Welletec.Plm.Common.Log;

/// <summary> The named values a log scope is opened with, in the order they were added. </summary>
public class ScopeParameters : IEnumerable<KeyValuePair<string, object>>
{
   private readonly List<KeyValuePair<string, object>> _items;

   public ScopeParameters() : this(0)
   {
   }

   public ScopeParameters(int capacity)
   {
      _items = new List<KeyValuePair<string, object>>(capacity);
   }

   public void Add(string name, object value) => _items.Add(new KeyValuePair<string, object>(name, value));

   public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _items.GetEnumerator();

   IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
