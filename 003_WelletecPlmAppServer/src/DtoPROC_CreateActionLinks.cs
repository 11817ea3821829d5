namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Result of creating links: one row per link, with error fields filled when creation failed.
    /// </summary>
    internal class DtoPROC_CreateActionLinks
    {
        #region Параметры
        
        //ID связи
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINK { get; set; }
        //ID новой связи
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINK_NEW { get; set; }
        //идентификатор родительского объекта связи текущая версия объекта
        [Welletec.Plm.Common.Mapping.Column]
        public int _PARENT_ID { get; set; }
        //идентификатор дочернего объекта связи, так же как и _PARENT_ID текущая версия объекта
        [Welletec.Plm.Common.Mapping.Column]
        public int _CHILD_ID { get; set; }
        //идентификатор типа связи между объектами
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_TYPE_REL { get; set; }
        //идентификатор типа открываемой (создаваемой) связи
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINK_TYPE { get; set; }
        //наименование типа открываемой (создаваемой) связи по id
        [Welletec.Plm.Common.Mapping.Column]
        public string _LINK_TYPE { get; set; }
        //id объекта вызывающего ошибку
        [Welletec.Plm.Common.Mapping.Column]
        public int _ERROBJECT { get; set; }
        //сообщение об ошибке
        [Welletec.Plm.Common.Mapping.Column]
        public string _ERRMSG { get; set; }
        //код ошибки
        [Welletec.Plm.Common.Mapping.Column]
        public int _ERRCODE { get; set; }
        //_ID_LINK (not used)
        [Welletec.Plm.Common.Mapping.Column]
        public int _INDEX { get; set; }
        #endregion
    }
}
