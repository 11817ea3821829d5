/*
 * One result row linking an attribute to a type-to-type link and a measure. It carries the link
 * id, the parent and child type names, the link name, the measure id and name, and a default flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public sealed class V4_GetInfoAboutAttributeMode4OutputDto
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        /// <summary>
        /// This is filled from the _LINK_ID column even though the property is named for a
        /// type-to-type link.
        /// </summary>
        [Column("_LINK_ID")]
        public int TypeTypeLinkId { get; set; } 
        
        [Column("_PARENT_TYPE_NAME")]
        public string ParentTypeName { get; set; }
        
        [Column("_CHILD_TYPE_NAME")]
        public string ChildTypeName { get; set; }
        
        [Column("_LINK_NAME")]
        public string? LinkTypeName { get; set; }
        
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        
        [Column("_NAME")]
        public string? MeasureName { get; set; }

        /// <summary>
        /// This uses ColumnNullable and bool?, so null stays distinct from false.
        /// </summary>
        [ColumnNullable("_DEFAULT")]
        public bool? IsDefaultMeasure { get; set; }
}
