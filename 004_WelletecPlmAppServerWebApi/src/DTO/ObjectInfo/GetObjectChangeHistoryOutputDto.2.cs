/*
 * Describes one entry of an object's change history: when it happened, the operation as text and
 * as a code, the user, the changed entity, and old and new values. Each value is paired with its
 * own unit id and unit name. The class has no logic.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetObjectChangeHistoryOutputDto
    {
        /// <summary>
        /// System is imported only for this DateTime property.
        /// </summary>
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
}
