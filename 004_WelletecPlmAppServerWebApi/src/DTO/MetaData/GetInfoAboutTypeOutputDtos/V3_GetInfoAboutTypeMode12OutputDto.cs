/*
 * One attribute-definition result row. It maps the same columns as
 * GetInfoAboutTypeMode12OutputDto, but it reads the access level into AccessLevels and adds an
 * override flag from _ISOVERRIDE.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class V3_GetInfoAboutTypeMode12OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_DEFAULT")]
        public string? Default { get; set; }
        [Column("_LIST")]
        public string? List { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
        /// <summary>
        /// This is the AccessLevels enum, not an int, so a caller compares it against enum members.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems { get; set; }
        [Column("_OBLIGATORY")]
        public int Obligatory { get; set; }
        [Column("_OBJECTATTRIBUTENAME")]
        public string ObjectAttributeName { get; set; }
        [Column("_COPY_ON_CREATE_VERSION")]
        public short CopyOnCreateVersion { get; set; }
        [Column("_COPY_ON_CREATE_COPY")]
        public short CopyOnCreateCopy { get; set; }

        /// <summary>
        /// This is read as a short, like the two copy-on-create columns above it.
        /// </summary>
        [Column("_ISOVERRIDE")]
        public short IsOverride { get; set; }
    }
    
}
