/*
 * Describes one version by Id, type, product and version name, with equality and hashing based on
 * the Id alone, so two instances with the same Id match even when their names differ.
 */
using System;

namespace Welletec.Plm.AppServer.Audit.Model.Common;

public class VersionSpecification :
    IEquatable<VersionSpecification>
{
    public VersionSpecification(int id = 0, string type = null, string product = null, string version = null)
    {
        Id = id;
        Type = type;
        Product = product;
        Version = version;
    }

    public int Id { get; set; }

    public string Type { get; set; }

    public string Product { get; set; }

    public string Version { get; set; }

    public VersionFamilyKey Family =>
        new VersionFamilyKey
        {
            Type = Type,
            Product = Product,
        };

    public override bool Equals(object obj) => Equals(obj as VersionSpecification);

    public bool Equals(VersionSpecification other)
    {
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        // P_ID / OPARENT (Primary key)
                
        if (!Id.Equals(other.Id))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Since the hash follows the settable Id, an instance must not change its Id while stored in a
    /// hash set or dictionary key.
    /// </summary>
    public override int GetHashCode()
    {
        // P_ID / OPARENT (Primary key)
        return Id.GetHashCode();
    }
}
