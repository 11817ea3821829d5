/*
 * Holds one record of eleven values: a date, an operation name and code, a user name, the changed
 * entity, and old and new values, each with a unit id and a unit name.
 */
using System;
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// The old and new sides are parallel triples of strings, so values of any kind travel as text.
    /// Only _DATE and _OPERATION_CODE are not strings. _DATE is a plain DateTime that reads
    /// DateTime.MinValue if unset.
    /// </summary>
    internal class DtoPROC_GetObjectChangeHistory
    {
        #region Параметры
        //return Date
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATE { get; set; }
        //return Operation
        [Welletec.Plm.Common.Mapping.Column]
        public string _OPERATION { get; set; }
        //return Operation_Code
        [Welletec.Plm.Common.Mapping.Column]
        public int _OPERATION_CODE { get; set; }
        //return UserName
        [Welletec.Plm.Common.Mapping.Column]
        public string _USER_NAME { get; set; }
        //return Changed_Entity
        [Welletec.Plm.Common.Mapping.Column]
        public string _CHANGED_ENTITY { get; set; }
        //return oldValue
        [Welletec.Plm.Common.Mapping.Column]
        public string _OLD_VALUE { get; set; }
        //return oldIDUnit
        [Welletec.Plm.Common.Mapping.Column]
        public string _OLD_ID_UNIT { get; set; }
        //return oldUnit
        [Welletec.Plm.Common.Mapping.Column]
        public string _OLD_UNIT { get; set; }
        //return newValue
        [Welletec.Plm.Common.Mapping.Column]
        public string _NEW_VALUE { get; set; }
        //return newIDUnit
        [Welletec.Plm.Common.Mapping.Column]
        public string _NEW_ID_UNIT { get; set; }
        //return newUnit
        [Welletec.Plm.Common.Mapping.Column]
        public string _NEW_UNIT { get; set; }
        #endregion
    }
}
