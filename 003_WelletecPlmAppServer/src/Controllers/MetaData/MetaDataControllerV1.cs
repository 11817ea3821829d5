/*
 * Answers, from cached type metadata, whether a link of a given type joins a parent type to a
 * child type, exposed under api/MetaData for API version 1.0. The constructor creates one metadata
 * cache and an auth database session for the controller instance. The type storage is fetched
 * lazily from that cache, using the same session, on first use and then reused. Derived
 * controllers reach the cache and session through the protected fields.
 */
using System.Linq;
using Asp.Versioning;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.MetaData
{
    [Tags("MetaData")]
    [Route("api/MetaData")]
    [ApiVersion("1.0")]
    public class MetaDataControllerV1 : ApiController
    {
        protected readonly IMetadataCache _metaDataCache;
        protected readonly DbSession _session;

        /// <summary>
        /// Null until TypesStorage is first read; keeping the result means EnsureInitialized runs
        /// at most once per controller instance.
        /// </summary>
        private TypesStorage _typesStorage;
        private TypesStorage TypesStorage 
        { 
            get 
            {
                _typesStorage ??= _metaDataCache.Types.EnsureInitialized(_session);     
                return _typesStorage;       
            }
        }

        public MetaDataControllerV1(
            IMetadataCacheFactory factory,
            DbSessionProvider dbSessionProvider)
        {
            _metaDataCache = factory.Create();
            _session = dbSessionProvider.GetAuthDbSession();
        }       

        /// <summary>
        /// Returns true as soon as one class of the parent type has a class link whose child type
        /// name and link type name both equal the arguments as exact strings. Null results and null
        /// entries count as empty, so an unknown parent type gives false. For example, if a parent
        /// has two classes and only the second links to child B through link L, the loop returns
        /// true while checking the second class.
        /// </summary>
        [HttpGet("get-link-is-map-bo")]
        public bool GetLinkIsMapBO(string parentTypeName, string childTypeName, string linkTypeName)
        {
            var parentTypeClasses = TypesStorage
                .GetTypeClasses(parentTypeName)
                ?.Where(tc => tc != null)
                .ToArray();

            if (parentTypeClasses == null || parentTypeClasses.Length == 0)
            {
                return false;
            }

            foreach (var parentTypeClass in parentTypeClasses)
            {
                int parentTypeClassId = parentTypeClass.Id;
                var linkClasses = TypesStorage
                    .GetClassLinks(parentTypeClassId)
                    ?.Where(cl => cl != null)
                    ?.ToArray();
                
                // A class without links is skipped rather than ending the search, because another
                // class of the same parent type may still hold the match.
                if (linkClasses == null || linkClasses.Length == 0)
                {
                    continue;
                }
                
                if (linkClasses.Any(classLink => 
                        classLink.ChildTypeName == childTypeName 
                        && classLink.LinkTypeName == linkTypeName))
                {
                    return true;
                }
                
            }

            return false;
        }

    }
}
