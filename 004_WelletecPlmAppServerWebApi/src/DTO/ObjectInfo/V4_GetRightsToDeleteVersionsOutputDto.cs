/*
 * Describes one version row for a delete-rights check: the version with its type and state ids and
 * names, an _ALLOW_DELETE marker, an access level and a lock id. Several properties are renamed:
 * _ID_VERSION feeds ObjectId, _PRODUCT feeds ObjectName and _VERSION feeds ObjectVersion.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class V4_GetRightsToDeleteVersionsOutputDto
    {
        [Column("_ID_VERSION")]
        public int ObjectId { get; set; }
        [Column("_ID_TYPE")]
        public int TypeId { get; set; }
        [Column("_TYPE_NAME")]
        public string TypeName { get; set; }
        [Column("_PRODUCT")]
        public string ObjectName { get; set; }
        [Column("_VERSION")]
        public string ObjectVersion { get; set; }
        [Column("_ID_STATE")]
        public int StateId { get; set; }
        [Column("_STATE_NAME")]
        public string StateName { get; set; }
        [Column("_ALLOW_DELETE")]
        public int AllowDelete { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        /// <summary>
        /// Declared int? though tagged with plain Column, as in the mode 15 result.
        /// </summary>
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }
    }
}
