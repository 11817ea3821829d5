/*
 * Holds one record where a value is kept as a begin/end pair in one of four typed slots: string,
 * int, double or DateTime. The int, double and DateTime pairs are nullable and marked
 * ColumnNullable, so an unused slot stays null. The string pair uses Column and is null by
 * default, as reference types are. Nothing in the class ties _ATTR_TYPE to a particular slot.
 */
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinkEffAttrValues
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
        
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _INT_VALUE_BEGIN { get; set; }
        
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _INT_VALUE_END { get; set; }
        
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _FLOAT_VALUE_BEGIN { get; set; }
        
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _FLOAT_VALUE_END { get; set; }
        
        /// <summary>
        /// DateTime? is needed here because a plain DateTime cannot be null and would read as
        /// DateTime.MinValue.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public DateTime? _DATE_VALUE_BEGIN { get; set; }
         
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public DateTime? _DATE_VALUE_END { get; set; }
        
        #endregion
    }
}
