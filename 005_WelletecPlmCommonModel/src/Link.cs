/*
 * Represents a directed edge from a parent MObject to a child, with its own case-insensitive
 * property set. Type and Inverse are stored as ordinary properties, so they are serialized with
 * the rest. The constructor is internal, and MObject.AddLink creates links and registers each one
 * on both ends.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.CommonModel;

[System.Diagnostics.DebuggerDisplay("{Type}")]
public class Link
{
    internal Link(MObject parent, MObject child)
    {
        Parent = parent;
        Child = child;
    }

    public PropertyCollection Properties { get; } = new();

    public MObject Parent { get; }

    public MObject Child { get; }

    public object AttachedData { get; set; }

    public void Add(string attributeName, string attributeValue) =>
        Properties.Add(attributeName, attributeValue);

    public void Add(Property property) => Properties.Add(property);

    public void AddRange(IEnumerable<Property> properties) => Properties.AddRange(properties);

    public string this[string attributeName]
    {
        get => Properties[attributeName]?.Value;
        set => Properties.Add(attributeName, value);
    }

    public string Type
    {
        get => this[CommonModelNames.TYPE];
        set => this[CommonModelNames.TYPE] = value;
    }

    public bool Inverse
    {
        // A missing value, or anything other than TRUE in any letter case, reads as false.
        get => CommonModelNames.TRUE.EqualsIgnoreCase(this[CommonModelNames.INVERSE]);
        set => this[CommonModelNames.INVERSE] = value ? CommonModelNames.TRUE : CommonModelNames.FALSE;
    }
}
