/*
 * One attribute-definition result row for a link, with the same columns as
 * V4_GetLinkAttrForTypes2Mode0OutputDto, including the _ISOVERRIDE flag. Each property is bound by
 * name to a result column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class V4_GetLinkAttrForTypes2Mode2OutputDto
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        [Column("_NAME")]
        public string AttributeName { get; set; }
        
        [Column("_ATTRTYPE")]
        public AttributeTypes AttributeType { get; set; }
        
        [Column("_DEFAULT")]
        public string? AttributeDefaultValue { get; set; }

        /// <summary>
        /// This is nullable, so the row can carry no list value.
        /// </summary>
        [Column("_LIST")]
        public string? List { get; set; }
        [Column("_SYSTEM")]
        public int IsSystem { get; set; }
        
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        
        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems { get; set; }
        
        [Column("_IS_MAP_BO")]
        public int IsMapBo { get; set; }
        
        [Column("_ON_CREATE_VERSION")]
        public int CopyOnCreateVersion { get; set; }
        
        [Column("_ON_CREATE_COPY")]
        public int CopyOnCreateCopy { get; set; }
        
        /// <summary>
        /// This is read as an int here, while V3_GetInfoAboutTypeMode12OutputDto reads _ISOVERRIDE
        /// as a short.
        /// </summary>
        [Column("_ISOVERRIDE")]
        public int IsOverride { get; set; }
}
