/*
 * Describes one attribute as tied to a type: the link-row id, the attribute's own id, name and
 * alias, inheritance, a rule string, several short flags and an AttributeTypes kind. Each property
 * names its column through the mapping attribute, and TypeAttrsGroupDto collects these rows under
 * a type id.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeAttrsOutputDto
    {
        /// <summary>
        /// Kept apart from Id: this value is bound to the _ID_TYPEATTR column, while Id is bound to
        /// _ID.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ID_TYPEATTR")]
        public int AttrTypeId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALIAS")]
        public string Alias { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_RULE")]
        public string Rule { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_OBLIGATORY")]
        public short Obligatory { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_SYSTEM")]
        public short System { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_TYPE_ATTR")]
        public AttributeTypes AttrType { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_COPY_ON_CREATE_VERSION")]
        public short CopyOnCreateVersion { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_COPY_ON_CREATE_COPY")]
        public short CopyOnCreateCopy { get; set; }
    }
}
