/*
 * Maps one result row of the object-creation call through Column attributes; InsertObjectsService
 * matches it by Index and, when ErrorCode is 0, takes NewId, NewVersion, NewProduct and Guid.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.InsertObjects
{
    public class NewObject2Dao
    {
        [Column("_NEW_ID")]
        public int NewId { get; set; }

        [Column("_NEW_PRODUCT")]
        public string NewProduct { get; set; }

        [Column("_NEW_VERSION")]
        public string NewVersion { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; }

        [Column("_INDEX")]
        public int Index { get; set; }

        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        [Column("_ERRMSG")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Text form of the guid, parsed by ObjectForInsert.SetGuid.
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }
    }
}
