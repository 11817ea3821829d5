/*
 * Carries version-related values as internal read-write auto-properties, each tagged with the
 * Column attribute from the mapping namespace. Nothing here computes or checks anything, so any
 * rule on these values lives in the code that fills or reads an instance.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_CheckUniqueName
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
        public string _TYPE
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
        public string _STATE
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime rather than DateTime?, so an instance whose _DATEOFCREATE is never assigned
        /// holds DateTime.MinValue, not null.
        /// </summary>
        [Column]
        public DateTime _DATEOFCREATE
        {
            get;
            set;
        }

        /// <summary>
        /// _LOCKID and _DELLOCKID are plain int with no initializer, so unset they read as 0.
        /// </summary>
        [Column]
        public int _LOCKID
        {
            get;
            set;
        }

        [Column]
        public string _USERNAME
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

        [Column]
        public DateTime _VERSION_DATE_MODIFITY
        {
            get;
            set;
        }

        [Column]
        public int _OWNER_ID
        {
            get;
            set;
        }

        [Column]
        public int _DELLOCKID
        {
            get;
            set;
        }
    }
}
