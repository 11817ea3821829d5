/*
 * Immutable value key for a file archive, built from two Guids. Equality compares Service first
 * and then Storage, and the operators delegate to Equals. The hash folds both Guid hashes through
 * CombineHashes, so equal ids always hash alike and the key can be used in dictionaries and sets.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer
{
    public readonly struct FileArchiveId : IEquatable<FileArchiveId>
    {
        public Guid Service { get; }

        public Guid Storage { get; }

        public FileArchiveId(Guid service, Guid storage)
        {
            Service = service;
            Storage = storage;
        }

        public override bool Equals(object obj) => obj is FileArchiveId id && Equals(id);

        public bool Equals(FileArchiveId other)
        {
            if (other.Service != Service)
            {
                return false;
            }

            return other.Storage == Storage;
        }

        public static bool operator ==(FileArchiveId left, FileArchiveId right) => left.Equals(right);

        public static bool operator !=(FileArchiveId left, FileArchiveId right) => !(left == right);

        public override int GetHashCode() =>
            CombineHashes(new[] {Service.GetHashCode(), Storage.GetHashCode()});

        public override string ToString()
        {
            return $"<Service: {this.Service}, Storage: {this.Storage}>";
        }

        /// <summary>
        /// Computes ((seed * factor) + h1) * factor + h2 for two hashes; in the default unchecked
        /// context the int products wrap around instead of throwing, and the order of the values
        /// changes the result.
        /// </summary>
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
