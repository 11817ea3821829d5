/*
 * Holds the same properties, names and types as DtoDA_GetInfoAboutFile plus _READONLY and
 * _ID_OBJECT. The two classes share no base type, so a change to a shared property in one is not
 * reflected in the other.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutFileById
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
        /// Long size and CRC allow values past int's 2,147,483,647 limit.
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
        /// _READONLY is a non-nullable bool, so it reads false until set.
        /// </summary>
        [Column]
        public bool _READONLY
        {
            get;
            set;
        }

        [Column]
        public DateTime _MODIFIED
        {
            get;
            set;
        }

        /// <summary>
        /// Both timestamps are non-nullable DateTime; neither is derived from the other here.
        /// </summary>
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

        /// <summary>
        /// _ID_OBJECT comes last and has no counterpart in DtoDA_GetInfoAboutFile.
        /// </summary>
        [Column]
        public int _ID_OBJECT
        {
            get;
            set;
        }
    }
}
