using System;
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One change history entry, with old and new values and units kept as text.
    /// </summary>
    internal class DtoPROC_GetObjectChangeHistory
    {
        #region Параметры
        //return Date
        [Common.Mapping.Column]
        public DateTime _DATE { get; set; }
        //return Operation
        [Common.Mapping.Column]
        public string _OPERATION { get; set; }
        //return Operation_Code
        [Common.Mapping.Column]
        public int _OPERATION_CODE { get; set; }
        //return UserName
        [Common.Mapping.Column]
        public string _USER_NAME { get; set; }
        //return Changed_Entity
        [Common.Mapping.Column]
        public string _CHANGED_ENTITY { get; set; }
        //return oldValue
        [Common.Mapping.Column]
        public string _OLD_VALUE { get; set; }
        //return oldIDUnit
        [Common.Mapping.Column]
        public string _OLD_ID_UNIT { get; set; }
        //return oldUnit
        [Common.Mapping.Column]
        public string _OLD_UNIT { get; set; }
        //return newValue
        [Common.Mapping.Column]
        public string _NEW_VALUE { get; set; }
        //return newIDUnit
        [Common.Mapping.Column]
        public string _NEW_ID_UNIT { get; set; }
        //return newUnit
        [Common.Mapping.Column]
        public string _NEW_UNIT { get; set; }
        #endregion
    }
}
