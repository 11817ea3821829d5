/*
 * Describes one type as a flat row: id, name, state and attribute names, alias, description, short
 * flags for abstract, no-versions, document and project use, and an optional icon byte array. Each
 * property is bound to a column through the mapping attribute.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypesOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_STATE")]
        public string State { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ATTRIBUTE")]
        public string Attribute { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALIAS")]
        public string Alias { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_DESCRIPTION")]
        public string Description { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ABSTRACT")]
        public short Abstract { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NOVERSIONS")]
        public short NoVersions { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ICON")]
        public byte[]? Icon { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_DOCUMENT")]
        public short IsDocument { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_CAN_PROJECT")]
        public short CanProject { get; set; }
        /// <summary>
        /// Parent id as a plain int, where GetTypesHierarchyOutputDto carries TreeLevel depth
        /// instead.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ID_PARENT")]
        public int ParentId { get; set; }
    }
}
