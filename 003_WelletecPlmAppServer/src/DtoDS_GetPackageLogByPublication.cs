/*
 * Has exactly the same properties and types as DtoDS_GetPackageLogByPackage: short status and
 * operation codes, publication and package ids, key attributes and Guids, a creation date, message
 * text and user name.
 */
using System;

namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_GetPackageLog (ds_lib)
    internal class DtoDS_GetPackageLogByPublication
    {
        /// <summary>
        /// _STATUS and _OPERATION are short rather than int, so any value stored in them must fit
        /// in 16 bits.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public short _STATUS { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public short _OPERATION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_PUBLICATION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _KEYATTR_PUBLICATION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_PACKAGE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _KEYATTR_PACKAGE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _CREATE_DATE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _MESSAGE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _USER_NAME { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID_PUBLICATION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID_PACKAGE { get; set; }
        /// <summary>
        /// _ID_SYNC_LOG is the only nullable property, so it is the only one marked ColumnNullable.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ID_SYNC_LOG { get; set; }
    }
}
