/*
 * Value-type identities for file archives. FileArchiveId pairs a service Guid with a storage Guid.
 * FileArchiveObjectId adds an object Guid and a file flag to that pair. Both compare field by
 * field. Both hash through a seeded multiply-and-add over the fields' own hashes, which makes
 * field order matter.
 */
namespace Welletec.Plm.AppServer;

public readonly struct FileArchiveId : IEquatable<FileArchiveId>
{
    public Guid Service { get; }
    public Guid Storage { get; }

    public FileArchiveId(Guid service, Guid storage)
    {
        Service = service;
        Storage = storage;
    }

    /// <summary>
    /// A boxed FileArchiveId compares by value; any other type, or null, gives false.
    /// </summary>
    public override bool Equals(object obj) => obj is FileArchiveId id && Equals(id);
    public bool Equals(FileArchiveId other) => other.Service == this.Service && other.Storage == this.Storage; 

    public static bool operator ==(FileArchiveId left, FileArchiveId right) => left.Equals(right);
    public static bool operator !=(FileArchiveId left, FileArchiveId right) => !(left == right);

    /// <summary>
    /// Service is folded in before Storage, so swapping the two Guids normally changes the hash
    /// while also making the ids unequal.
    /// </summary>
    public override int GetHashCode() => CombineHashes([
        Service.GetHashCode(),
        Storage.GetHashCode()
    ]);
    public override string ToString() => $"<Service: {Service}, Storage: {Storage}>";

    /// <summary>
    /// Each step multiplies the running hash by factor and adds the next value. The first step
    /// gives 1009 × 9176 = 9,258,584 plus the first hash. The second step already exceeds the int
    /// range and wraps in C#'s default unchecked arithmetic. An empty sequence returns the seed,
    /// 1009.
    /// </summary>
    private static int CombineHashes(IEnumerable<int> values, int seed = 1009, int factor = 9176)
    {
        int hash = seed;
        foreach (var value in values)
        {
            hash = hash * factor + value;
        }

        return hash;
    }
}

/// <summary>
/// Identity of one object inside an archive. The IsFile flag is part of equality, so the same
/// archive and object Guid with different flags are two distinct ids.
/// </summary>
public readonly struct FileArchiveObjectId : IEquatable<FileArchiveObjectId>
{
    public FileArchiveId Archive { get; }
    public Guid Object { get; }
    public bool IsFile { get; }

    public FileArchiveObjectId(FileArchiveId archiveId, Guid objectId, bool isFile)
    {
        Archive = archiveId;
        Object = objectId;
        IsFile = isFile;
    }

    public override bool Equals(object obj) => obj is FileArchiveObjectId id && Equals(id);
    public bool Equals(FileArchiveObjectId other) => other.Archive == this.Archive && other.Object == this.Object && other.IsFile == this.IsFile;

    public static bool operator ==(FileArchiveObjectId left, FileArchiveObjectId right) => left.Equals(right);
    public static bool operator !=(FileArchiveObjectId left, FileArchiveObjectId right) => !(left == right);

    /// <summary>
    /// Folds in the archive's own combined hash, then the object Guid, then the flag, in that
    /// order.
    /// </summary>
    public override int GetHashCode() => CombineHashes([
        Archive.GetHashCode(),
        Object.GetHashCode(),
        IsFile.GetHashCode()
    ]);
    /// <summary>
    /// Nests the archive's ToString, giving a form like &lt;Archive: &lt;Service: …, Storage:
    /// …&gt;, Object: …, IsFile: True&gt;.
    /// </summary>
    public override string ToString() => $"<Archive: {Archive}, Object: {Object}, IsFile: {IsFile}>";

    // https://learn.microsoft.com/en-us/dotnet/api/system.object.gethashcode#C
    private static int CombineHashes(IEnumerable<int> values, int seed = 1009, int factor = 9176)
    {
        // Same seeded multiply-and-add as in FileArchiveId, here applied over three values.
        int hash = seed;
        foreach (var value in values)
        {
            hash = hash * factor + value;
        }

        return hash;
    }
}
