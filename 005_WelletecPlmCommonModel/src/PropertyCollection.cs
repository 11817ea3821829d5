/*
 * Stores Property objects by name and backs the attribute bags of Model, MObject, MLink and
 * LinkEntry. Names compare ordinally without case, so "Type" and "TYPE" are one entry; adding
 * overwrites instead of throwing, and lookups return null for a missing name.
 */
namespace Welletec.Plm.CommonModel
{
    public class PropertyCollection: IReadOnlyCollection<Property>
    {
        private IDictionary<string, Property> _properties = new Dictionary<string, Property>(StringComparer.OrdinalIgnoreCase);

        public Property this[string key] => Find(key);

        public int Count => _properties.Count;

        public bool IsReadOnly => _properties.IsReadOnly;

        public ICollection<string> Keys => _properties.Keys;

        public ICollection<Property> Values => _properties.Values;

        public Property Find(string name)
        {
            if (TryGetValue(name, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Builds a new Property with only Name and Value set, so any flags or blob data of the
        /// replaced entry are lost.
        /// </summary>
        public Property Add(string name, string value)
        {
            return Add(new Property(name) { Value = value });
        }

        public Property Add(Property property)
        {
            // Setting through the dictionary indexer replaces an entry with an equal key; the
            // stored key keeps its first spelling, while Name comes from the new property.
            _properties[property.Name] = property;
            return property;
        }

        public void AddRange(IEnumerable<Property> properties)
        {
            foreach (Property property in properties)
            {
                Add(property);
            }
        }

        public void Clear()
        {
            _properties.Clear();
        }

        public bool Contains(string key)
        {
            return _properties.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _properties.Remove(key);
        }

        public bool TryGetValue(string key, out Property value)
        {
            return _properties.TryGetValue(key, out value);
        }

        #region IEnumerable

        public IEnumerator<Property> GetEnumerator()
        {
            return _properties.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _properties.Values.GetEnumerator();
        }

        #endregion
    }
}
