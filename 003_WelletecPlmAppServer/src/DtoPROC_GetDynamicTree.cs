using System;
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One row per node of a dynamic product structure tree with link, version, state and quantity
    /// data.
    /// </summary>
    internal class DtoPROC_GetDynamicTree
    {
        #region Параметры
        //ID Link

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_ID { get; set; }
        //main ID

        [Welletec.Plm.Common.Mapping.Column]
        public int _MAIN_ID { get; set; }
        //References Product

        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        //type ID

        [Welletec.Plm.Common.Mapping.Column]
        public int _TYPE_ID { get; set; }
        //type

        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE_NAME { get; set; }
        //Boolean 0 - object, 1 - document

        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_DOCUMENT { get; set; }
        //Version   ID

        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }
        //State ID

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_STATE { get; set; }
        //State name

        [Welletec.Plm.Common.Mapping.Column]
        public string _STATE_NAME { get; set; }
        //Version number

        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
        //Date of create
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATEOFCREATE { get; set; }
        //Last modification date

        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _MODIFIED { get; set; }
        //Owner ID

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _OWNER_ID { get; set; }
        //Link Type ID

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_TYPE_ID { get; set; }
        //Fixed version id

        [Welletec.Plm.Common.Mapping.Column]
        public int _FIXED_VERSION_ID { get; set; }
        //Linked version id

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINKED_VERSION_ID { get; set; }
        //Lock id

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ID_LOCK { get; set; }
        //access level

        [Welletec.Plm.Common.Mapping.Column]
        public int _ACCESSLEVEL { get; set; }
        //direction: 0 - to child; 1 - from child

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_DIRECTION { get; set; }
        //min quantity

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _MIN_QUANTITY { get; set; }
        //max quantity

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _MAX_QUANTITY { get; set; }
        //id measure

        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_MEASURE { get; set; }
        //id unit

        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_UNIT { get; set; }
        //name unit

        [Welletec.Plm.Common.Mapping.Column]
        public string _UNIT { get; set; }
        //name measure

        [Welletec.Plm.Common.Mapping.Column]
        public string _MEASURE { get; set; }
        //GUID

        [Welletec.Plm.Common.Mapping.Column]
        public string _GUID { get; set; }
        #endregion
    }
}
