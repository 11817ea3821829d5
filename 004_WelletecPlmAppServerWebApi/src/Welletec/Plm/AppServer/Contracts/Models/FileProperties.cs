/*
 * File metadata: size, an optional checksum, and local and UTC creation and modification times.
 * Equality compares the checksum, size, CreatedAt and ModifiedAt.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace Welletec.Plm.AppServer.Contracts.Models;

[DataContract]
public partial class FileProperties : IEquatable<FileProperties>
{
    [DataMember(Name = "size")]
    public long Size { get; set; }

    [DataMember(Name = "checksum", IsRequired = false)]
    public Crc32? Checksum { get; set; }

    [DataMember(Name = "createdAt")]
    public DateTime CreatedAt { get; set; }
    
    [DataMember(Name = "modifiedAt")]
    public DateTime ModifiedAt { get; set; }

    [DataMember(Name = "createdUtc")]
    public DateTime CreatedUtc { get; set; }
    
    [DataMember(Name = "modifiedUtc")]
    public DateTime ModifiedUtc { get; set; }

    /// <summary>
    /// Anything that is not a FileProperties becomes null through the as-cast, and so compares as
    /// unequal.
    /// </summary>
    public override bool Equals(object? obj) => Equals(obj as FileProperties);
    public bool Equals(FileProperties? other)
    {
        // FileProperties defines no == operator, so this is a plain reference check against null.
        if (other == null)
        {
            return false;
        }

        // Lifted comparison on Crc32?: two null checksums match, while a null against a value does
        // not.
        if (Checksum != other.Checksum)
        {
            return false;
        }

        if (Size != other.Size)
        {
            return false;
        }

        // Only the local times are compared; CreatedUtc and ModifiedUtc may differ between objects
        // that count as equal.
        if (CreatedAt != other.CreatedAt)
        {
            return false;
        }

        if (ModifiedAt != other.ModifiedAt)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hashes the checksum alone, which keeps equal objects on equal hashes because Equals requires
    /// the checksums to match; a null checksum hashes to 0.
    /// </summary>
    public override int GetHashCode() => Checksum.GetHashCode();
}
