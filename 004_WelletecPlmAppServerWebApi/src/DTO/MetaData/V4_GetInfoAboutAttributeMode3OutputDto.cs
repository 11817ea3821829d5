/*
 * One result row linking an attribute and its type to a measure, with a nullable default-measure
 * flag. Each property is bound to the result column named in its attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class V4_GetInfoAboutAttributeMode3OutputDto
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        [Column("_TYPE_ID")]
        public int TypeId { get; set; }
        
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        
        [Column("_NAME")]
        public string? MeasureName { get; set; }

        /// <summary>
        /// This uses ColumnNullable with bool?, so the flag can hold null besides true and false.
        /// </summary>
        [ColumnNullable("_DEFAULT")]
        public bool? IsDefaultMeasure { get; set; }
}
