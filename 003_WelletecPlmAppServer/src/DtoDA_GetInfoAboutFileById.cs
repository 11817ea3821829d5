/*
 * Flat row holder for one file and the version it belongs to, combining version text fields with
 * file name, local name, size, CRC, read-only flag and timestamps. It is a set of Column-tagged
 * auto-properties with no behaviour.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutFileById
    {
        [Column]
        public int _ID_VERSION { get; set; }

        [Column()]
        public string _TYPE { get; set; }

        [Column()]
        public string _PRODUCT { get; set; }

        [Column()]
        public string _VERSION { get; set; }

        [Column()]
        public int _ID_FILE { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public string _LOCALNAME { get; set; }

        /// <summary>
        /// Unset DateTime properties keep DateTime.MinValue, and unset long and int properties keep
        /// zero.
        /// </summary>
        [Column()]
        public DateTime _DATEOFCREATE { get; set; }

        [Column()]
        public long _SIZE { get; set; }

        [Column()]
        public long _CRC { get; set; }

        [Column()]
        public bool _READONLY { get; set; }

        /// <summary>
        /// _MODIFIED and _MODIFIED_UTC are separate DateTime properties, and nothing here keeps
        /// them in step or derives one from the other.
        /// </summary>
        [Column()]
        public DateTime _MODIFIED { get; set; }

        [Column()]
        public DateTime _MODIFIED_UTC { get; set; }

        [Column()]
        public long _CHANGE_VERSION { get; set; }

        [Column()]
        public int _ID_OBJECT { get; set; }
    }

}
