/*
 * Defines a named property that carries a string value, metadata flags and optional blob data. It
 * also defines PropertyCollection, the case-insensitive name-to-property map that Model, MObject
 * and Link store their attributes in. Adding a property under a name that is already present, in
 * any casing, replaces the stored property.
 */
using System.Collections;
using System.Collections.Generic;

namespace Welletec.Plm.CommonModel;

[System.Diagnostics.DebuggerDisplay("{Name}-{Value}")]
public class Property
{
    public Property(string name)
    {
        Name = name;
    }

    public Property(string name, string value) : this(name)
    {
        Value = value;
    }

    public string Name { get; }

    public string Value { get; set; }

    public string IDNature { get; set; }

    public string IDUnit { get; set; }

    public bool Mandatory { get; set; }

    public bool ReadOnly { get; set; }


    /// <summary>
    /// Only BlobType 5, 6 or 8 marks a property as a blob; the reader and writer use this to decide
    /// which section a property goes in.
    /// </summary>
    public bool IsBlob => BlobType == 5 || BlobType == 6 || BlobType == 8;

    public int BlobType { get; set; }

    public object BlobValue { get; set; }
}

public class PropertyCollection : IReadOnlyCollection<Property>
{
    /// <summary>
    /// OrdinalIgnoreCase makes "type" and "TYPE" name the same property.
    /// </summary>
    private readonly IDictionary<string, Property> _properties =
        new Dictionary<string, Property>(System.StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns null for a missing name instead of throwing.
    /// </summary>
    public Property this[string key] => Find(key);

    public int Count => _properties.Count;

    public bool IsReadOnly => _properties.IsReadOnly;

    public ICollection<string> Keys => _properties.Keys;

    public ICollection<Property> Values => _properties.Values;

    public Property Find(string name)
    {
        return TryGetValue(name, out var propertyValue) ? propertyValue : null;
    }

    public Property Add(string name, string value)
    {
        return Add(new Property(name) { Value = value } );
    }
    
    public Property Add(Property property)
    {
        // Assigning through the indexer overwrites an existing entry with the same name instead of
        // throwing.
        _properties[property.Name] = property;
        return property;
    }

    public void Clear() => _properties.Clear();

    public bool Contains(string key) => _properties.ContainsKey(key);

    public bool Remove(string key) => _properties.Remove(key);

    public bool TryGetValue(string key, out Property value) => _properties.TryGetValue(key, out value);

    public IEnumerator<Property> GetEnumerator()
    {
        return _properties.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return _properties.Values.GetEnumerator();
    }

    /// <summary>
    /// When two items share a name, the later one replaces the earlier one.
    /// </summary>
    public void AddRange(IEnumerable<Property> properties)
    {
        foreach (var property in properties)
        {
            Add(property);
        }
    }
}
