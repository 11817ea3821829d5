/*
 * Holds one linked-object row with the same columns as GetLinkedObjects2Mode2OutputDto except
 * _ASSEMBLY, which this class leaves out. Ids stay numeric and access level is a plain int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjects2Mode3OutputDto
    {
        [ColumnAttribute("_ID_VERSION")]
        public int IdVersion { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int IdType { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int IdState { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Both quantity bounds are double?, so null can mark a missing bound instead of a default
        /// 0.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [ColumnAttribute("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        [ColumnAttribute("_USAGE")]
        public int Usage { get; set; }

        /// <summary>
        /// Access level stays a raw int here, as in the Mode2 class.
        /// </summary>
        [ColumnAttribute("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_ID_LOCK")]
        public int IdLock { get; set; }

        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
    }
}
