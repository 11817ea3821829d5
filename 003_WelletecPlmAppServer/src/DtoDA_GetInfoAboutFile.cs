/*
 * Holds version and file details side by side as Column-tagged auto-properties. The class has no
 * constructor or logic, so an unset property keeps its type default (0, null or
 * DateTime.MinValue).
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutFile
    {
        [Column]
        public int _ID_VERSION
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

        /// <summary>
        /// _ID_FILE sits beside _ID_VERSION, so one instance carries both a file id and a version
        /// id.
        /// </summary>
        [Column]
        public int _ID_FILE
        {
            get;
            set;
        }

        [Column]
        public string _NAME
        {
            get;
            set;
        }

        [Column]
        public string _LOCALNAME
        {
            get;
            set;
        }

        [Column]
        public DateTime _DATEOFCREATE
        {
            get;
            set;
        }

        /// <summary>
        /// _SIZE, _CRC and _CHANGE_VERSION are long, so values beyond int's 2,147,483,647 fit.
        /// </summary>
        [Column]
        public long _SIZE
        {
            get;
            set;
        }

        [Column]
        public long _CRC
        {
            get;
            set;
        }

        /// <summary>
        /// _MODIFIED and _MODIFIED_UTC are separate non-nullable DateTime values; nothing here
        /// converts one into the other or keeps them in step.
        /// </summary>
        [Column]
        public DateTime _MODIFIED
        {
            get;
            set;
        }

        [Column]
        public DateTime _MODIFIED_UTC
        {
            get;
            set;
        }

        [Column]
        public long _CHANGE_VERSION
        {
            get;
            set;
        }
    }
}
