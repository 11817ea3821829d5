/*
 * Describes one type within a hierarchy listing: id, name, alias and description that may be null,
 * state and attribute names, short flags for abstract, no-versions, document and project use, an
 * optional icon as raw bytes, and its depth as TreeLevel.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypesHierarchyOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        /// <summary>
        /// Alias and description are bound to _TYPE_ALIAS and _TYPE_DESCRIPTION, not the _ALIAS and
        /// _DESCRIPTION used by GetTypesOutputDto, and may be null.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_TYPE_ALIAS")]
        public string? AliasType { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_TYPE_DESCRIPTION")]
        public string? DescriptionType { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_STATE")]
        public string State { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ATTRIBUTE")]
        public string Attribute { get; set; }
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
        [Welletec.Plm.Common.Mapping.Column("_TREE_LEVEL")]
        public int TreeLevel { get; set; }
    }
}
