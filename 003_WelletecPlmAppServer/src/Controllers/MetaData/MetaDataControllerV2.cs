/*
 * Extends the metadata controller under the versioned path api/v{version}/MetaData for versions
 * 2.0 to 5.0, and adds endpoints that are mapped only to 4.0 and 5.0. One returns the metadata
 * cache's current version, read through the cache and session created by the base class. The other
 * three read, enable and disable the permission to delete inherited metadata elements, using GET,
 * POST and DELETE on the same path. These endpoints run no checks of their own; the injected
 * configuration contract decides what changing the flag affects and how long the change lasts.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.AppServer.Service;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.MetaData
{
    [Tags("MetaData")]
    [Route("api/v{version:apiVersion}/MetaData")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class MetaDataControllerV2 : MetaDataControllerV1
    {
        private readonly IConfMetaDataContract _metadata;

        public MetaDataControllerV2(
            IMetadataCacheFactory factory,
            IConfMetaDataContract metadata,
            DbSessionProvider dbSessionProvider) : base(factory, dbSessionProvider)
        {
            _metadata = metadata;
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        /// <summary>
        /// Получить состояние для актуальности кеша с метаданными
        /// </summary>
        [HttpGet("cache/version")]
        [ProducesResponseType(typeof(long), 200)]
        public ActionResult<long> GetActualCacheVersion()
        {
            // The long comes straight from the cache and is wrapped in a 200 response without
            // change; the protected session ties the lookup to the same auth session the base
            // class uses.
            var result = _metaDataCache.GetActualVersion(_session);
            return Ok(result);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        /// <summary>
        /// Получить информацию о доступности возможности удаления типовых элементов
        /// </summary>
        /// <returns>Результат</returns>
        [HttpGet("allow-delete-inherited-elements")]
        public ActionResult<bool> CanDeleteInheritedElements()
        {
            return Ok(_metadata.CanDeleteInheritedElements);
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        /// <summary>
        /// Разрешить удаление типовых элементов (классов и связей) в метаданных
        /// </summary>
        [HttpPost("allow-delete-inherited-elements")]
        public ActionResult EnableDeleteInheritedElements()
        {
            // Both toggles pass a fixed boolean to the same contract method, so enabling and
            // disabling differ only in the HTTP verb and the value passed.
            _metadata.AllowDeleteInheritedElements(true);
            return Ok();
        }

        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        /// <summary>
        /// Запретить удаление типовых элементов (классов и связей) в метаданных
        /// </summary>
        [HttpDelete("allow-delete-inherited-elements")]
        public ActionResult DisableDeleteInheritedElements()
        {
            _metadata.AllowDeleteInheritedElements(false);
            return Ok();
        }
    }
}
