/*
 * Defines plain data holders for link and occurrence types plus two identifier types. LinkId wraps
 * an integer in which 0 is the Null value, and AttributeName wraps a non-blank string that
 * compares case-insensitively both with other names and with raw strings.
 */
using System;

namespace Welletec.Plm.AppServer.Audit.Model.Common;

public class AbsLinkType
{
    public int Id { get; set; }

    public string LinkType { get; set; }

    public VersionSpecification[] Versions { get; set; }
}

public class AbsOccurrenceType
{
    public int Id { get; set; }

    public string Structure { get; set; }

    public string LinkType { get; set; }

    public VersionSpecification[] Versions { get; set; }

    public VersionSpecification ChildFamily { get; set; }
}

public class OccurrenceType : LinkAccess
{
    public string ParentStructureName { get; set; }
}

internal readonly record struct LinkId : IIdentifier<int>, IEquatable<int>
{
    public static LinkId Null { get; } = new LinkId(0);

    private readonly int value;

    public int Value => value;

    /// <summary>
    /// A default-constructed LinkId equals Null, because the parameterless constructor chains to
    /// value 0.
    /// </summary>
    public LinkId() :
        this(Null.Value)
    { }

    private LinkId(int value)
    {
        this.value = value;
    }

    public static LinkId Create(int value)
    {
        return new LinkId(value);
    }

    public bool Equals(int other)
    {
        return Value == other;
    }

    /// <summary>
    /// Null prints as an empty string, so Create(0) gives "" while Create(42) gives "42".
    /// </summary>
    public override string ToString() => this == Null ? string.Empty : Value.ToString();
}

internal sealed class AttributeName : IIdentifier<string>, IEquatable<string>
{
    public string Value { get; }

    private static StringComparer NameComparer => StringComparer.OrdinalIgnoreCase;

    public AttributeName(string value) :
        base()
    {
        // Rejects null, empty and whitespace-only names, so Value is never blank.
        ArgumentException.ThrowIfNullOrWhiteSpace(value);
        Value = value;
    }

    public override bool Equals(object obj)
    {
        if (obj is AttributeName other)
        {
            return Equals(other);
        }

        if (obj is string value)
        {
            return Equals(value);
        }

        return false;
    }

    public bool Equals(AttributeName other)
    {
        return Equals(other?.Value);
    }

    public bool Equals(string other)
    {
        // Comparing with null gives false because Value is never null; this also covers
        // Equals(AttributeName) with a null argument.
        return NameComparer.Equals(Value, other);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(Value, NameComparer);
        return hash.ToHashCode();
    }

    public override string ToString()
    {
        return Value;
    }
}
