/*
 * One row describing a relation between two types through a link type. It holds the relation id,
 * the parent and child type ids and names, the link type's id, names, kind, alias and direction,
 * and several flags. It also holds enum-typed rule, meta-type and copy/version actions. Each
 * property is bound to the result column named in its attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class V4_GetLinkListExOutputDto
    {
        /// <summary>
        /// The row id comes from _TYPE_RELATION_ID, not from an _ID column.
        /// </summary>
        [Column("_TYPE_RELATION_ID")]
        public int Id { get; set; }
        
        /// <summary>
        /// Columns suffixed _1 fill the parent properties, and columns suffixed _2 fill the child
        /// properties.
        /// </summary>
        [Column("_TYPE_ID_1")]
        public int ParentTypeId { get; set; }
        
        [Column("_TYPE_NAME_1")]
        public string ParentTypeName { get; set; }
        
        [Column("_TYPE_ID_2")]
        public int ChildTypeId { get; set; }
        
        [Column("_TYPE_NAME_2")]
        public string ChildTypeName { get; set; }

        /// <summary>
        /// Only the child side has an alias column; it and the link names are nullable strings.
        /// </summary>
        [Column("_TYPE_ALIAS_2")]
        public string? ChildTypeAlias { get; set; }
        
        [Column("_ID_LINKTYPE")]
        public int LinkTypeId { get; set; }
        
        [Column("_LINKTYPE")]
        public string? LinkTypeName { get; set; }
        
        [Column("_INVERSENAME")]
        public string? LinkTypeInverseName { get; set; }
        
        [Column("_LINKKIND")]
        public LinkTypeKinds LinkTypeKind { get; set; }
        
        [Column("_LINK_ALIAS")]
        public string? LinkAlias { get; set; }
        
        [Column("_DIRECTION")]
        public LinkTypeDirections LinkTypeDirection { get; set; }
        
        /// <summary>
        /// This is an int here, while GetInfoAboutTypeMode4OutputDto reads _IS_QUANTITY into
        /// LinkTypeQuantityDirections.
        /// </summary>
        [Column("_IS_QUANTITY")]
        public int IsQuantity { get; set; }
        
        [Column("_IS_MAP_BO")]
        public int IsMapBo { get; set; }
        
        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_RULE")]
        public TypesLinkRules TypesLinkRule { get; set; }
        
        [Column("_IS_TRANS_RIGHT")]
        public int IsTransRight { get; set; }

        [Column("_LINKS_META_TYPE")]
        public LinksMetaTypes LinkMetaType { get; set; }
        
        [Column("_IS_STRUCTURAL")]
        public int IsStructural { get; set; }
        
        /// <summary>
        /// This is the only flag read as bool; the other flags in this row are ints.
        /// </summary>
        [Column("_IS_ORDERED")]
        public bool IsOrdered { get; set; }
        
        /// <summary>
        /// These two are read into action enums, while the attribute row classes read
        /// _ON_CREATE_VERSION and _ON_CREATE_COPY as ints.
        /// </summary>
        [Column("_ON_CREATE_VERSION")]
        public TypesLinkActionsOnCreateVersion ActionOnCreateVersion { get; set; }
        
        [Column("_ON_CREATE_COPY")]
        public TypesLinkActionsOnCreateCopy ActionOnCreateCopy { get; set; }
    }
}
