/*
 * Immutable value key for one object inside a file archive: the archive id, the object Guid and an
 * IsFile flag. Two keys are equal only when all three parts match, so the same Guid with a
 * different flag is a different key. The hash folds the three part hashes in the same order that
 * Equals compares them.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer
{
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

        public bool Equals(FileArchiveObjectId other)
        {
            // Compares the archive first through FileArchiveId's own operator, so its Service and
            // Storage both have to match before the Guid and the flag are checked.
            if (other.Archive != Archive)
            {
                return false;
            }

            if (other.Object != Object)
            {
                return false;
            }

            return other.IsFile == IsFile;
        }

        public static bool operator ==(FileArchiveObjectId left, FileArchiveObjectId right) => left.Equals(right);

        public static bool operator !=(FileArchiveObjectId left, FileArchiveObjectId right) => !(left == right);

        /// <summary>
        /// Uses the same seed-and-factor folding as FileArchiveId but over three values, with the
        /// archive's hash itself already folded once.
        /// </summary>
        public override int GetHashCode() =>
            CombineHashes(new[] { Archive.GetHashCode(), Object.GetHashCode(), IsFile.GetHashCode() });

        public override string ToString()
        {
            return $"<Archive: {this.Archive}, Object: {this.Object}, IsFile: {this.IsFile}>";
        }

        static int CombineHashes(IEnumerable<int> values, int seed = 0x3F1, int factor = 0x23D8)
        {
            var result = seed;
            foreach (var value in values)
            {
                result = result * factor + value;
            }

            return result;
        }
    }
}
