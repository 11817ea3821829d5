/*
 * Holds one record of eighteen values whose names carry the prefixes in, st, is, bi, uid and id_
 * instead of a leading underscore. The first ten are Column-mapped and non-nullable. The last
 * eight use ColumnNullable and can each be null: three Guid? values, an archive id, a string, two
 * folder numbers and a bool?.
 */
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_PartialCheckIn
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int inIdDocument { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string stType { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string stProduct { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string stNumber { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int inId { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string stName { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string stLocalName { get; set; }

        /// <summary>
        /// inSize is a long, so it can hold values beyond the int limit of 2147483647.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public long inSize { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public bool isFile { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int biDelFileGuid { get; set; }
                
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public Guid? uidServiceGuid { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public Guid? uidFileStorageGuid { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public Guid? uidFileGuid { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? id_archive { get; set; }

        /// <summary>
        /// stNetDir is a string yet marked ColumnNullable, unlike the Column-marked strings above
        /// it.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string stNetDir { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? inFolder { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? inSubFolder { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public bool? isNeg { get; set; }

        #endregion
    }
}
