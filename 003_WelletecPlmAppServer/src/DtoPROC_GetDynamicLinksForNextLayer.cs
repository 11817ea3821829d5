/*
 * Holds one record of twenty-three values: parent and link ids, product and type data, version and
 * state, two dates, owner, link type, fixed and linked versions, lock, access level, link
 * direction, a quantity range and a unit. Four properties use ColumnNullable with nullable types
 * (_OWNER_ID, _ID_LOCK, _MIN_QUANTITY, _MAX_QUANTITY), so they can be null. The rest use Column.
 * _DATEOFCREATE and _MODIFIED are plain DateTime, so an unset date reads as DateTime.MinValue.
 */
using System;
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Every property is a plain auto-property with no validation. Nothing here compares
    /// _MIN_QUANTITY with _MAX_QUANTITY or limits _LINK_DIRECTION to any range. _VERSION is text
    /// while _VERSION_ID is an int, and _ID_UNIT is a string rather than a number, so callers must
    /// not assume either is numeric.
    /// </summary>
    internal class DtoPROC_GetDynamicLinksForNextLayer
    {
        #region Параметры

        //return ID Parent object
        [Welletec.Plm.Common.Mapping.Column]
        public int _PARENT_ID { get; set; }
        
        //return ID link
        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_ID { get; set; }
        
        //return ID product
        [Welletec.Plm.Common.Mapping.Column]
        public int _MAIN_ID { get; set; }
        
        //return Product
        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        
        //return ObjectTypeID
        [Welletec.Plm.Common.Mapping.Column]
        public int _TYPE_ID { get; set; }
        
        //return ObjectTypeName
        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE_NAME { get; set; }
        
        //return IsDocument
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_DOCUMENT { get; set; }
        
        //return VersionID
        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }
        
        //return StateID
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_STATE { get; set; }
        
        //return StateName
        [Welletec.Plm.Common.Mapping.Column]
        public string _STATE_NAME { get; set; }
        
        //return Version
        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
        
        //return DateOfCreate
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATEOFCREATE { get; set; }

        //return Modified
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _MODIFIED { get; set; }
        
        //return OwnerID
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _OWNER_ID { get; set; }
        
        //return LinkTypeID
        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_TYPE_ID { get; set; }
        
        //return FixedVersionID
        [Welletec.Plm.Common.Mapping.Column]
        public int _FIXED_VERSION_ID { get; set; }
        
        //return LinkedVersionID
        [Welletec.Plm.Common.Mapping.Column]
        public int _LINKED_VERSION_ID { get; set; }
        
        //return LockID
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ID_LOCK { get; set; }
        
        //return AccessLevel
        [Welletec.Plm.Common.Mapping.Column]
        public int _ACCESSLEVEL { get; set; }
        
        //return Link Direction
        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_DIRECTION { get; set; }
        
        //return QuantityMin
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _MIN_QUANTITY { get; set; }
        
        //return QuantityMax
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public double? _MAX_QUANTITY { get; set; }
        
        //return Unit
        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_UNIT { get; set; }

        #endregion
    }
}
