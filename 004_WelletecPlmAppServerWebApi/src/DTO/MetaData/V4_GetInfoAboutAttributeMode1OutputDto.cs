/*
 * Holds one attribute row, with the attribute type and the access level read straight into the
 * AttributeTypes and AccessLevels enums rather than kept as int.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class V4_GetInfoAboutAttributeMode1OutputDto
    {
        [Column("_ID")]
        public int Id {get;set;}

        [Column("_NAME")]
        public string Name {get;set;}

        [Column("_ATTRTYPE")]
        public AttributeTypes Type {get;set;}

        [Column("_DEFAULT")]
        public string DefaultValue {get;set;}

        [Column("_LIST")]
        public string List {get;set;}

        [Column("_SYSTEM")]
        public int IsSystem {get;set;}

        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems {get;set;}

        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel {get;set;}

        /// <summary>
        /// MeasureGuid is filled from the _ID_NATURE column, not from _ID_MEASURE as in the mode-2
        /// attribute DTOs.
        /// </summary>
        [Column("_ID_NATURE")]
        public string MeasureGuid {get;set;}

        [Column("_ALIAS")]
        public string Alias {get;set;}
    }
}
