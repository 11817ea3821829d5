using System;
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Links for the next layer of a dynamic tree, one row per child reached from a parent.
    /// </summary>
    internal class DtoPROC_GetDynamicLinksForNextLayer
    {
        #region Параметры

        //return ID Parent object
        [Common.Mapping.Column]
        public int _PARENT_ID { get; set; }
        
        //return ID link
        [Common.Mapping.Column]
        public int _LINK_ID { get; set; }
        
        //return ID product
        [Common.Mapping.Column]
        public int _MAIN_ID { get; set; }
        
        //return Product
        [Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        
        //return ObjectTypeID
        [Common.Mapping.Column]
        public int _TYPE_ID { get; set; }
        
        //return ObjectTypeName
        [Common.Mapping.Column]
        public string _TYPE_NAME { get; set; }
        
        //return IsDocument
        [Common.Mapping.Column]
        public bool _IS_DOCUMENT { get; set; }
        
        //return VersionID
        [Common.Mapping.Column]
        public int _VERSION_ID { get; set; }
        
        //return StateID
        [Common.Mapping.Column]
        public int _ID_STATE { get; set; }
        
        //return StateName
        [Common.Mapping.Column]
        public string _STATE_NAME { get; set; }
        
        //return Version
        [Common.Mapping.Column]
        public string _VERSION { get; set; }
        
        //return DateOfCreate
        [Common.Mapping.Column]
        public DateTime _DATEOFCREATE { get; set; }

        //return Modified
        [Common.Mapping.Column]
        public DateTime _MODIFIED { get; set; }
        
        //return OwnerID
        [Common.Mapping.ColumnNullable]
        public int? _OWNER_ID { get; set; }
        
        //return LinkTypeID
        [Common.Mapping.Column]
        public int _LINK_TYPE_ID { get; set; }
        
        //return FixedVersionID
        [Common.Mapping.Column]
        public int _FIXED_VERSION_ID { get; set; }
        
        //return LinkedVersionID
        [Common.Mapping.Column]
        public int _LINKED_VERSION_ID { get; set; }
        
        //return LockID
        [Common.Mapping.ColumnNullable]
        public int? _ID_LOCK { get; set; }
        
        //return AccessLevel
        [Common.Mapping.Column]
        public int _ACCESSLEVEL { get; set; }
        
        //return Link Direction
        [Common.Mapping.Column]
        public int _LINK_DIRECTION { get; set; }
        
        //return QuantityMin
        [Common.Mapping.ColumnNullable]
        public double? _MIN_QUANTITY { get; set; }
        
        //return QuantityMax
        [Common.Mapping.ColumnNullable]
        public double? _MAX_QUANTITY { get; set; }
        
        //return Unit
        [Common.Mapping.Column]
        public string _ID_UNIT { get; set; }

        #endregion
    }
}
