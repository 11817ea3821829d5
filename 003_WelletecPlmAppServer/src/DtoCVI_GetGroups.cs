using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for groups. _IS_ADMIN is bool while _IS_SYSTEM is int. _SSO_GUID is nullable for groups
    /// without one.
    /// </summary>
    internal class DtoCVI_GetGroups
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// FullName.
        /// </summary>
        [Column]
        public string _FULLNAME { get; set; }

        /// <summary>
        /// IsAdmin.
        /// </summary>
        [Column]
        public bool _IS_ADMIN { get; set; }

        /// <summary>
        /// IsSystem.
        /// </summary>
        [Column]
        public int _IS_SYSTEM { get; set; }

        /// <summary>
        /// SsoGuid.
        /// </summary>
        [ColumnNullable]
        public Guid? _SSO_GUID { get; set; }
    }
}
