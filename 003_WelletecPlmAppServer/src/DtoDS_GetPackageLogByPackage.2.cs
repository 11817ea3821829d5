/*
 * Holds one package log entry that ties a package to a publication. Each property carries
 * ColumnAttribute from Welletec.Plm.Common.Mapping, which marks it for that mapping layer.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDS_GetPackageLogByPackage
    {
        /// <summary>
        /// _STATUS and _OPERATION are short, so their values lie between -32768 and 32767.
        /// </summary>
        [ColumnAttribute]
        public short _STATUS { get; set; }
        [ColumnAttribute]
        public short _OPERATION { get; set; }
        [ColumnAttribute]
        public int _ID_PUBLICATION { get; set; }
        [ColumnAttribute]
        public string _KEYATTR_PUBLICATION { get; set; }
        [ColumnAttribute]
        public int _ID_PACKAGE { get; set; }
        [ColumnAttribute]
        public string _KEYATTR_PACKAGE { get; set; }
        [ColumnAttribute]
        public DateTime _CREATE_DATE { get; set; }
        [ColumnAttribute]
        public string _MESSAGE { get; set; }
        [ColumnAttribute]
        public string _USER_NAME { get; set; }
        [ColumnAttribute]
        public Guid _GUID_PUBLICATION { get; set; }
        [ColumnAttribute]
        public Guid _GUID_PACKAGE { get; set; }
    }
}
