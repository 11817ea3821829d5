/*
 * Declares a metadata cache split into eight storages, each reached through its own
 * StorageInitializer, plus GetActualVersion, which returns a long version number and needs a
 * DbSession. IMetadataCacheFactory creates cache instances.
 */
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
    public interface IMetadataCache
    {
        StorageInitializer<SubjectsStorage> Subjects { get; }
        StorageInitializer<AttributesStorage> Attributes { get; }
        StorageInitializer<StatesStorage> States { get; }
        StorageInitializer<TypesStorage> Types { get; }
        StorageInitializer<LinksStorage> Links { get; }
        StorageInitializer<SpecCharactersStorage> SpecCharacters { get; }
        StorageInitializer<EventHandlersStorage> EventHandlers { get; }
        StorageInitializer<TypeAssociationsStorage> TypeAssociations { get; }
        long GetActualVersion( DbSession db );
    }

    public interface IMetadataCacheFactory
    {
        IMetadataCache Create();
    }
}
