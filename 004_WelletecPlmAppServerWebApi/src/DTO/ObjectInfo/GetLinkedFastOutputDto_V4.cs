/*
 * Shapes one row with every column and property name of GetLinkedFastOutputDto, plus the object's
 * GUID, its location and a link order. Each property is bound through the string in its attribute.
 * Renaming a property leaves its binding intact, but editing the string changes which column fills
 * it.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedFastOutputDto_V4
    {
        [ColumnAttribute("_ID_LINK")]
        public int IdLink { get; set; }

        [ColumnAttribute("_ID_VERSION")]
        public int IdVersion { get; set; }

        [ColumnAttribute("_TYPE")]
        public string Type { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_STATE")]
        public string State { get; set; }

        [ColumnAttribute("_DOCUMENT")]
        public int Document { get; set; }

        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }
        
        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }

        [ColumnAttribute("_ID_UNIT")]
        public string IdUnit { get; set; }

        [ColumnAttribute("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        [ColumnAttribute("_UNIT")]
        public string Unit { get; set; }

        [ColumnAttribute("_MEASURE")]
        public string Measure { get; set; }

        [ColumnAttribute("_MIN_CALC")]
        public double MinCalc { get; set; }

        [ColumnAttribute("_MAX_CALC")]
        public double MaxCalc { get; set; }
        
        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
        
        /// <summary>
        /// The property is called Location while its column is _OBJECT_LOCATION; only the attribute
        /// string links the two.
        /// </summary>
        [ColumnAttribute("_OBJECT_LOCATION")]
        public string Location { get; set; }
        
        /// <summary>
        /// LinkOrder is the only property that uses ColumnNullableAttribute, paired with int?, so a
        /// row may leave its link order empty. The quantities above are also nullable but keep the
        /// plain attribute.
        /// </summary>
        [ColumnNullableAttribute("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }
}
