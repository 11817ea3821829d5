/*
 * Gathers version, user and event-owner values into one flat set of Column-tagged auto-properties.
 * Only _EVENTOWNER_ID is nullable and tagged ColumnNullable, so it is the one value-type property
 * that can hold null.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetNotifies
    {   
        [Column]
        public int _ID_VERSION
        {
            get;
            set;
        }

        /// <summary>
        /// _TYPE and _STATE are strings, while _TYPE_ID and _STATE_ID further down hold integer
        /// ids; nothing here keeps a string and its id consistent.
        /// </summary>
        [Column]
        public string _TYPE
        {
            get;
            set;
        }

        [Column]
        public string _PRODUCT 
        {
            get; set;
        }

        [Column]
        public string _VERSION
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
        public string _FULLNAME
        {
            get;
            set;
        }

        [Column]
        public string _USER_GUID
        {
            get;
            set;
        }

        [Column]
        public string _MAIL
        {
            get;
            set;
        }

        [Column]
        public string _EVENTOWNER
        {
            get;
            set;
        }

        /// <summary>
        /// _EVENTDATE is non-nullable DateTime and reads DateTime.MinValue until assigned.
        /// </summary>
        [Column]
        public DateTime _EVENTDATE
        {
            get;
            set;
        }

        /// <summary>
        /// No enum or range check constrains _EVENTCODE or _DELIVERYTYPE here, so any int is
        /// accepted.
        /// </summary>
        [Column]
        public int _EVENTCODE
        {
            get;
            set;
        }

        [Column]
        public int _DELIVERYTYPE 
        {
            get;
            set;
        }

        [Column]
        public string _EVENTOWNER_MAIL
        {
            get;
            set;
        }

        /// <summary>
        /// int? with ColumnNullable, unlike every other int here; test HasValue before reading
        /// .Value, which throws InvalidOperationException on null.
        /// </summary>
        [ColumnNullable]
        public int? _EVENTOWNER_ID
        {
            get;
            set;
        }
        
        [Column]
        public string _EVENTOWNER_GUID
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

        [Column]
        public int _TYPE_ID
        {
            get;
            set;
        }

        [Column]
        public int _STATE_ID
        {
            get;
            set;
        }

        [Column]
        public string _EVENTOWNER_FULLNAME
        {
            get;
            set;
        }
    }
}
