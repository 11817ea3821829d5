/*
 * Carries the distributed values of one version, identified by _ID_VERSION: the origin flag,
 * participant text and stub flag, all as Column properties.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_GetDistributedPropsForObjects (ds_lib)
    internal class DtoDS_GetDistributedPropsForObjects
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_ORIGIN { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PARTICIPANT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_STUB { get; set; }
    }
}
