/*
 * One attribute-definition result row for a link. It holds id, name, type, default value, list and
 * access level, plus integer flags for system, list-only, mapping, copy-on-create and override.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class V4_GetLinkAttrForTypes2Mode0OutputDto
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        [Column("_NAME")]
        public string AttributeName { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttributeType { get; set; }

        /// <summary>
        /// This is nullable because an attribute may have no default value.
        /// </summary>
        [Column("_DEFAULT")]
        public string? AttributeDefaultValue { get; set; }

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
        
        /// <summary>
        /// The copy-on-create flags come from _ON_CREATE_VERSION and _ON_CREATE_COPY as ints, not
        /// from the _COPY_ON_CREATE_* short columns used by the type row classes.
        /// </summary>
        [Column("_ON_CREATE_VERSION")]
        public int CopyOnCreateVersion { get; set; }
        
        [Column("_ON_CREATE_COPY")]
        public int CopyOnCreateCopy { get; set; }
        
        [Column("_ISOVERRIDE")]
        public int IsOverride { get; set; }
}
