/*
 * Flattens group, variant, link and version values into one object of eighteen Column-tagged
 * auto-properties, with no nesting between them. The first three properties match
 * DtoDA_GetGroupsForObject by name and type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutVersion_20
    {
        [Column]
        public int _ID_GROUPCHANGE
        {
            get;
            set;
        }

        [Column]
        public string _GROUPCHANGE_NAME
        {
            get;
            set;
        }

        [Column]
        public int _GROUPCHANGE_TYPE
        {
            get;
            set;
        }

        /// <summary>
        /// _GROUP_IN_CURRENTCONF and _VARIANT_IN_CURRENTCONF are plain bool, so an unset flag reads
        /// false.
        /// </summary>
        [Column]
        public bool _GROUP_IN_CURRENTCONF
        {
            get;
            set;
        }

        /// <summary>
        /// Variant fields follow the group fields; _BASIC is a bool that, like the other flags,
        /// defaults to false.
        /// </summary>
        [Column]
        public int _ID_VARIANT
        {
            get;
            set;
        }

        [Column]
        public string _VARIANT_NAME
        {
            get;
            set;
        }

        [Column]
        public bool _BASIC
        {
            get;
            set;
        }

        [Column]
        public bool _VARIANT_IN_CURRENTCONF
        {
            get;
            set;
        }

        /// <summary>
        /// _ID_LINK and _ID_PARENT are non-nullable int and default to 0; unlike the
        /// ColumnNullable-tagged properties in other classes, they cannot hold null.
        /// </summary>
        [Column]
        public int _ID_LINK
        {
            get;
            set;
        }

        [Column]
        public int _ID_PARENT
        {
            get;
            set;
        }

        [Column]
        public string _LINKTYPE
        {
            get;
            set;
        }

        [Column]
        public int _ID_VERSION
        {
            get;
            set;
        }

        [Column]
        public int _ID_TYPE
        {
            get;
            set;
        }

        /// <summary>
        /// The version block holds state as the integer _ID_STATE, where DtoDA_CheckUniqueName
        /// carries _STATE as a string.
        /// </summary>
        [Column]
        public int _ID_STATE
        {
            get;
            set;
        }

        [Column]
        public string _PRODUCT
        {
            get;
            set;
        }

        [Column]
        public string _VERSION
        {
            get;
            set;
        }

        [Column]
        public int _ID_LOCK
        {
            get;
            set;
        }

        [Column]
        public int _ACCESSLEVEL
        {
            get;
            set;
        }
    }
}
