/*
 * Holds one row for a PLM object attached to a stage, with its name, type, version, state, access
 * level, lock status and sign role. Each property is paired with a result column through the
 * Column attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class GetAttachDocListIntoStageOutputDto
    {
        [Column("_BASENAME")]
        public string BaseName { get; set; }

        [Column("_PDM_OBJECT_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Nullable because an attached object need not have a parent object.
        /// </summary>
        [Column("_PDM_LINK_ID")]
        public int? ParentObjectId { get; set; }

        [Column("_PDM_TYPE")]
        public string Type { get; set; }

        [Column("_PDM_PRODUCT")]
        public string Name { get; set; }

        [Column("_PDM_VERSION")]
        public string Version { get; set; }

        [Column("_PDM_STATE")]
        public string State { get; set; }

        [Column("_PDM_ISDOCUMENT")]
        public bool IsDocument { get; set; }

        /// <summary>
        /// The column value is read into the AccessLevels enum, so its numbers must match that
        /// enum's members.
        /// </summary>
        [Column("_PDM_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [Column("_PDM_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }

        /// <summary>
        /// Nullable, so an object with no sign role has no SignRole value and SignRoleName may then
        /// be empty.
        /// </summary>
        [Column("_SIGNROLE_ID")]
        public int? SignRole { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string SignRoleName { get; set; }
    }
}
