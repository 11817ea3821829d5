namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Result of creating links: one row per link, with error fields filled when creation failed.
    /// </summary>
    internal class DtoPROC_CreateActionLinks
    {
        #region Параметры
        
        //ID связи
        [Common.Mapping.Column]
        public int _ID_LINK { get; set; }
        //ID новой связи
        [Common.Mapping.Column]
        public int _ID_LINK_NEW { get; set; }
        //идентификатор родительского объекта связи текущая версия объекта
        [Common.Mapping.Column]
        public int _PARENT_ID { get; set; }
        //идентификатор дочернего объекта связи, так же как и _PARENT_ID текущая версия объекта
        [Common.Mapping.Column]
        public int _CHILD_ID { get; set; }
        //идентификатор типа связи между объектами
        [Common.Mapping.Column]
        public int _ID_TYPE_REL { get; set; }
        //идентификатор типа открываемой (создаваемой) связи
        [Common.Mapping.Column]
        public int _ID_LINK_TYPE { get; set; }
        //наименование типа открываемой (создаваемой) связи по id
        [Common.Mapping.Column]
        public string _LINK_TYPE { get; set; }
        //id объекта вызывающего ошибку
        [Common.Mapping.Column]
        public int _ERROBJECT { get; set; }
        //сообщение об ошибке
        [Common.Mapping.Column]
        public string _ERRMSG { get; set; }
        //код ошибки
        [Common.Mapping.Column]
        public int _ERRCODE { get; set; }
        //_ID_LINK (not used)
        [Common.Mapping.Column]
        public int _INDEX { get; set; }
        #endregion
    }
}
