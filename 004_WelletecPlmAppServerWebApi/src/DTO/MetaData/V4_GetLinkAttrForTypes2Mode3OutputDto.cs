/*
 * One attribute-definition result row for a link, extended with a parent state and a role-based
 * access level. It has the base attribute columns shared with the other GetLinkAttrForTypes2 row
 * classes, minus _ISOVERRIDE, plus _STATE_ID_PARENT, _STATE_NAME_PARENT and _ATTRACCESS.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class V4_GetLinkAttrForTypes2Mode3OutputDto
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        [Column("_NAME")]
        public string AttributeName { get; set; }
        
        [Column("_ATTRTYPE")]
        public AttributeTypes AttributeType { get; set; }
        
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
        
        [Column("_ON_CREATE_VERSION")]
        public int CopyOnCreateVersion { get; set; }
        
        [Column("_ON_CREATE_COPY")]
        public int CopyOnCreateCopy { get; set; }

        /// <summary>
        /// The state id and name come from columns suffixed _PARENT, although the properties drop
        /// that suffix.
        /// </summary>
        [Column("_STATE_ID_PARENT")]
        public int StateId { get; set; }
        
        [Column("_STATE_NAME_PARENT")]
        public string StateName { get; set; }
        
        /// <summary>
        /// This is a second AccessLevels value from _ATTRACCESS, kept next to the general
        /// AccessLevel from _ACCESSLEVEL, so a row carries both.
        /// </summary>
        [Column("_ATTRACCESS")]
        public AccessLevels AccessLevelByRole { get; set; }
}
