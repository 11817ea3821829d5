/*
 * Holds one change-history entry: when it happened, the operation as text and code, the user, the
 * changed entity, and old and new values each with a unit id and unit text.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetObjectChangeHistoryOutputDto
{
    [Column("_DATE")]
    public DateTime Date { get; set; }

    [Column("_OPERATION")]
    public string Operation { get; set; }

    [Column("_OPERATION_CODE")]
    public int OperationCode { get; set; }

    [Column("_USER_NAME")]
    public string UserName { get; set; }

    [Column("_CHANGED_ENTITY")]
    public string ChangedEntity { get; set; }

    [Column("_OLD_VALUE")]
    public string OldValue { get; set; }

    /// <summary>
    /// Unit ids and values are both strings, so no value is parsed into a number here.
    /// </summary>
    [Column("_OLD_ID_UNIT")]
    public string OldUnitId { get; set; }

    [Column("_OLD_UNIT")]
    public string OldUnit { get; set; }

    [Column("_NEW_VALUE")]
    public string NewValue { get; set; }

    [Column("_NEW_ID_UNIT")]
    public string NewUnitId { get; set; }

    [Column("_NEW_UNIT")]
    public string NewUnit { get; set; }
}
