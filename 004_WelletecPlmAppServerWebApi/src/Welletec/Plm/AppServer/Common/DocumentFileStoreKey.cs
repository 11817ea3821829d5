/*
 * Declares the abstract key types for a file store. A store key formats itself as a string, and an
 * item key formats one file within its store. The generic item key holds a typed store and also
 * exposes it as BaseStore, so callers can reach the store without knowing its concrete type.
 */
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Common
{
    public abstract class DocumentFileStoreKey
    {
        public abstract string Format();
    }

    public abstract class DocumentFileStoreItemKey
    {
        public abstract DocumentFileStoreKey BaseStore { get; }

        public abstract string Format(IPdmFile file);
    }

    public abstract class DocumentFileStoreItemKey<TStore> : DocumentFileStoreItemKey
        where TStore : DocumentFileStoreKey
    {
        public TStore Store { get; }

        public override DocumentFileStoreKey BaseStore => Store;

        protected DocumentFileStoreItemKey(TStore key)
        {
            Store = key;
        }
    }
}
