/*
 * Reads the same columns as GetLinkedObjects2Mode1OutputDto into renamed properties (LinkId,
 * VersionId, TypeId, StateId, UnitGuid, LockId). It also types access level as the AccessLevels
 * enum and adds a nullable link order. Because binding goes by the attribute string, the renames
 * only change the names callers see.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjects2Mode1OutputDto_V4
    {
        [ColumnAttribute("_ID_LINK")]
        public int LinkId { get; set; }

        [ColumnAttribute("_ID_VERSION")]
        public int VersionId { get; set; }

        [ColumnAttribute("_TYPE_ORDER")]
        public int TypeOrder { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int TypeId { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int StateId { get; set; }

        [ColumnAttribute("_REVISION")]
        public int Revision { get; set; }

        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        /// <summary>
        /// The _ID_UNIT column is exposed as UnitGuid here but as IdUnit in the Mode1 class; it is
        /// a string in both.
        /// </summary>
        [ColumnAttribute("_ID_UNIT")]
        public string UnitGuid { get; set; }

        [ColumnAttribute("_ID_LOCK")]
        public int LockId { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
        
        /// <summary>
        /// ColumnNullableAttribute is used only on this int? property.
        /// </summary>
        [ColumnNullableAttribute("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }
}
