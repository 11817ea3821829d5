/*
 * Row shape for journal entries. Column attributes pair each property with a result column,
 * covering when and by whom an operation ran, its numeric code and group, the object and entity
 * touched, and old and new values with their units.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator
{
    public class OpenJournalOutputDto
    {
        [Column("_DATE")]
        public DateTime Date { get; set; }

        [Column("_USER")]
        public string UserName { get; set; }

        /// <summary>
        /// Done arrives as text rather than a flag, and nothing here limits its values.
        /// </summary>
        [Column("_DONE")]
        public string Done { get; set; }

        [Column("_OPERATION_CODE")]
        public int OperationCode { get; set; }

        [Column("_GROUP")]
        public int Group { get; set; }

        [Column("_OBJECT")]
        public string Object { get; set; }

        [Column("_COMMENT")]
        public string Comment { get; set; }

        [Column("_CHANGED_ENTITY")]
        public string ChangedEntity { get; set; }

        [Column("_OLD_VALUE")]
        public string OldValue { get; set; }

        [Column("_OLD_UNIT")]
        public string OldUnit { get; set; }

        [Column("_NEW_VALUE")]
        public string NewValue { get; set; }

        [Column("_NEW_UNIT")]
        public string NewUnit { get; set; }
    }
}
