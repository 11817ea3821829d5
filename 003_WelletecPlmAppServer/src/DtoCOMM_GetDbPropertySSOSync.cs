using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary> The value of the database property "SSOSync" (1: the database follows the SSO service). </summary>
    internal class DtoCOMM_GetDbPropertySSOSync
    {
        [ColumnAttribute]
        public string _PARAMVALUE { get; set; }
    }

    /// <summary> The version (timestamp) of the last SSO message applied to the database. </summary>
    internal class DtoCOMM_GetSSOSyncVersion
    {
        [ColumnNullableAttribute]
        public System.DateTime? _SYNC_VERSION { get; set; }
    }
}
