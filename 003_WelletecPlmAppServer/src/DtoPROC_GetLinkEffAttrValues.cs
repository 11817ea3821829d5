/*
 * Holds one record with a begin/end value pair in each of four types: string, int, double and
 * DateTime. The numeric and date pairs are nullable and use ColumnNullable, so null marks an empty
 * bound. The string pair uses Column and is null by default. Its properties carry the same names
 * and types as DtoPROC_GetAbsLinkEffAttrValues.
 */
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinkEffAttrValues
    {
        #region Параметары

        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_TYPE_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _EFF_TYPE_NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ATTR_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _ATTR_NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ATTR_TYPE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _STRING_VALUE_BEGIN { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _STRING_VALUE_END { get; set; }

        /// <summary>
        /// Begin and end are separate properties, so one bound can be null while the other is set.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _INT_VALUE_BEGIN { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _INT_VALUE_END { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _FLOAT_VALUE_BEGIN { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _FLOAT_VALUE_END { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public DateTime? _DATE_VALUE_BEGIN { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public DateTime? _DATE_VALUE_END { get; set; }

        #endregion
    }
}
