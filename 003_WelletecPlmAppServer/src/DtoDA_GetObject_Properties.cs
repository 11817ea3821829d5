/*
 * Holds an object's type, product, version and state as strings, with a nullable last date.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_Properties
    {
        [Column]
        public string _TYPE
        {
            get;
            set;
        }

        [Column]
        public string _PRODUCT
        {  get; set;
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
        /// _LASTDATE is the only nullable property and the only one tagged ColumnNullable.
        /// </summary>
        [ColumnNullable]
        public DateTime? _LASTDATE
        {
            get;
            set;
        }
    }
}
