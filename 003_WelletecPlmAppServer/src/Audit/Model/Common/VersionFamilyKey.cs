/*
 * Identifies a family of versions by its type and product names, compared ordinally and
 * case-insensitively, so "Part"/"A1" equals "PART"/"a1". A key can also be compared with a
 * VersionFamilySpecification through that object's Key, or with a VersionSpecification through the
 * key built from its Type and Product. VersionFamilySpecification adds a numeric Id and equals
 * another one only when both the Id and the key match.
 */
using System;

namespace Welletec.Plm.AppServer.Audit.Model.Common;

public class VersionFamilyKey :
    IEquatable<VersionFamilyKey>,
    IEquatable<VersionFamilySpecification>,
    IEquatable<VersionSpecification>
{
    private static readonly StringComparer NameComparer = StringComparer.OrdinalIgnoreCase;

    public required string Type { get; init; }

    public required string Product { get; init; }

    /// <summary>
    /// Only another VersionFamilyKey can match here; passing a specification as object gives false,
    /// unlike the typed overloads.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as VersionFamilyKey);

    public bool Equals(VersionFamilySpecification family) => Equals(family?.Key);

    public bool Equals(VersionSpecification other) => Equals(other?.Family);

    public bool Equals(VersionFamilyKey other)
    {
        if (other == null)
        {
            return false;
        }

        if (!NameComparer.Equals(Type, other.Type))
        {
            return false;
        }

        if (!NameComparer.Equals(Product, other.Product))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        // Hashing with the same comparer keeps keys that differ only in letter case in the same
        // hash bucket, matching Equals.
        hash.Add(Type, NameComparer);
        hash.Add(Product, NameComparer);
        return hash.ToHashCode();
    }
}

public class VersionFamilySpecification : IEquatable<VersionFamilySpecification>
{
    public required int Id { get; init; }

    public required VersionFamilyKey Key { get; init; }

    public string Type { get => Key.Type; }

    public string Product { get => Key.Product; }

    public override bool Equals(object obj) => Equals(obj as VersionFamilySpecification);

    public bool Equals(VersionFamilySpecification other)
    {
        if (other == null)
        {
            return false;
        }


        if (Id != other.Id)
        {
            return false;
        }

        if (!Key.Equals(other.Key))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, Key);
    }
}
