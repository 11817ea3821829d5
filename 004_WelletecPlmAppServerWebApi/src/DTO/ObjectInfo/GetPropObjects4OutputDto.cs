/*
 * Describes an object row that pairs ids with names: type id and type name, state id and state
 * name. It also holds the product, its original product name, version text, document flag, access
 * level and lock state. There are no methods; each property is a get/set pair tagged with its
 * Column string.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjects4OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion
        {
            get;
            set;
        }


        [Column("_ID_TYPE")]
        public int IdType
        {
            get;
            set;
        }


        [Column("_TYPE")]
        public string Type
        {
            get;
            set;
        }


        [Column("_DOCUMENT")]
        public int Document
        {
            get;
            set;
        }


        [Column("_PRODUCT")]
        public string Product
        {
            get;
            set;
        }


        /// <summary>
        /// OriginalProduct sits beside Product under its own "_ORIGINAL_PRODUCT" column, so the two
        /// values can differ.
        /// </summary>
        [Column("_ORIGINAL_PRODUCT")]
        public string OriginalProduct
        {
            get;
            set;
        }


        [Column("_VERSION")]
        public string Version
        {
            get;
            set;
        }


        [Column("_ID_STATE")]
        public int IdState
        {
            get;
            set;
        }


        [Column("_STATE")]
        public string State
        {
            get;
            set;
        }


        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel
        {
            get;
            set;
        }


        [Column("_LOCKED")]
        public ObjectLockedVariants Locked
        {
            get;
            set;
        }
    }
}
