using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary> Type, product and version of one object version, as the audit log names it. </summary>
    internal class DtoPROC_GetObjectsAudit
    {
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_MAIN { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
    }

    /// <summary> One version at an end of a link (DA_GetLinkVersions). </summary>
    internal class DtoDA_GetLinkVersions
    {
        [Column] public int _ID_VERSION { get; set; }
    }

    /// <summary> One privilege a workflow operation granted or revoked, with the process and stage that caused it. </summary>
    internal class DtoCOMM_GetAuditPrivilegesByStages
    {
        [Column] public int _ACTION { get; set; }
        [Column] public int _LEVEL { get; set; }
        [Column] public string _USER_NAME { get; set; }
        [Column] public int _VERSION_ID { get; set; }
        [Column] public string _VERSION_TYPE { get; set; }
        [Column] public string _VERSION_PRODUCT { get; set; }
        [Column] public string _VERSION_NUMBER { get; set; }
        [Column] public int _VERSION_ATTACHED_TO { get; set; }
        [Column] public int _BPROC_ID { get; set; }
        [Column] public string _BPROC_NAME { get; set; }
        [ColumnNullable] public System.DateTime? _BPROC_DATE_START { get; set; }
        [Column] public int _TASK_ID { get; set; }
        [Column] public string _TASK_NAME { get; set; }
        [ColumnNullable] public System.DateTime? _TASK_DATE_START { get; set; }
    }
}
