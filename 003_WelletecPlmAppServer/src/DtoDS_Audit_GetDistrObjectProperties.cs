/*
 * Holds one row per distributed object: type name, product, main id, version number, version id
 * and version GUID, plus the _IS_ORIGIN, _PARTICIPANT and _IS_STUB values; every property has the
 * Column attribute.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_Audit_GetDistrObjectProperties (ds_lib)
    internal class DtoDS_Audit_GetDistrObjectProperties
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE_NAME { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_MAIN { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION_NUMBER { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }
        /// <summary>
        /// _VERSION_GUID is typed string here, while the package log rows use Guid for their GUID
        /// columns.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION_GUID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_ORIGIN { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PARTICIPANT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_STUB { get; set; }
    }
}
