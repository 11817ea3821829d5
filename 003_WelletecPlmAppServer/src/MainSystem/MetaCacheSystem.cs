/*
 * Gives typed access to metadata storages held in a cache object obtained from
 * MetadataCacheService with the auth database session. That cache object is fetched on the first
 * storage access and kept until UpdateCache drops it and clears the service's cache for the same
 * connection, so the next access fetches it again.
 */
using System;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
	public class MetaCacheSystem
	{
		private readonly DbSessionProvider _dbSessionProvider;
		private readonly MetadataCacheService _metaCacheService;
		private IMetadataCache? _metaData;

		/// <summary>
		/// Evaluated anew on each access, so every use calls GetAuthDbSession again.
		/// </summary>
		private DbSession DbSession => _dbSessionProvider.GetAuthDbSession();

		public MetaCacheSystem(DbSessionProvider dbSessionProvider, MetadataCacheService metaCacheService)
		{
			_dbSessionProvider = dbSessionProvider;
			_metaCacheService = metaCacheService;
		}

		public SubjectsStorage Subjects => GetStorage(x => x.Subjects);
		public AttributesStorage Attributes => GetStorage(x => x.Attributes);
		public StatesStorage States => GetStorage(x => x.States);
		public TypesStorage Types => GetStorage(x => x.Types);
		public LinksStorage Links => GetStorage(x => x.Links);
		public SpecCharactersStorage SpecCharacters => GetStorage(x => x.SpecCharacters);
		public EventHandlersStorage EventHandlers => GetStorage(x => x.EventHandlers);
		public TypeAssociationsStorage TypeAssociations => GetStorage(x => x.TypeAssociations);

		public void UpdateCache()
		{
			_metaData = null;
			_metaCacheService.ClearCache(DbSession.ConnectionInfo);
		}

		private T GetStorage<T>(Func<IMetadataCache, StorageInitializer<T>> storageSelector) where T : class
		{
			// Fetched only when no cache object is held: on first use, or after UpdateCache.
			_metaData ??= _metaCacheService.GetMetadata(DbSession);
			var storageGetter = storageSelector.Invoke(_metaData);
			// The selected initializer is passed the session to initialize its storage.
			return storageGetter.EnsureInitialized(DbSession);
		}
	}
}
