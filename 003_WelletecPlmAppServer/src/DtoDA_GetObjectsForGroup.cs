/*
 * Holds integer ids for a version, its type, state and lock, plus product and version strings, an
 * access level and a _BASIC flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObjectsForGroup
    {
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

        [Column]
        public string _PRODUCT
        {get; set;
        }

        [Column]
        public string _VERSION
        {
            get;
            set;
        }

        [Column]
        public int _ID_STATE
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

        /// <summary>
        /// _BASIC is a non-nullable bool, so it defaults to false; _ID_LOCK and _ACCESSLEVEL
        /// default to 0.
        /// </summary>
        [Column]
        public bool _BASIC
        {
            get;
            set;
        }
    }
}
