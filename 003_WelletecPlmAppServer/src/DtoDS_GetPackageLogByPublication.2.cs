/*
 * Carries one package log entry with the same eleven properties, in the same order and of the same
 * types, as DtoDS_GetPackageLogByPackage, so rows of either kind can be handled alike. Every
 * member is tagged with ColumnAttribute.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDS_GetPackageLogByPublication
    {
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
        /// <summary>
        /// The Guid members, like the int ids, are value types and cannot be null.
        /// </summary>
        [ColumnAttribute]
        public Guid _GUID_PUBLICATION { get; set; }
        [ColumnAttribute]
        public Guid _GUID_PACKAGE { get; set; }
    }
}
