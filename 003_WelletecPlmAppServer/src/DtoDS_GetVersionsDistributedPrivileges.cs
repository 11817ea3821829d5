/*
 * One row of version privileges: an integer id, short and full name, an integer _TYPE and an
 * integer _DISTRIBUTEDLEVEL, all marked with Column.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы TIDYPC_GetVersionsDistributedPrivileges (ds_lib)
    internal class DtoDS_GetVersionsDistributedPrivileges
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _FULLNAME { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _DISTRIBUTEDLEVEL { get; set; }
    }
}
