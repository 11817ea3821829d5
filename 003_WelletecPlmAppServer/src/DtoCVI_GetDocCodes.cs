/*
 * Holds three strings, a code, a name and a type, as [Column]-tagged auto-properties with no
 * logic; each stays null until assigned.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetDocCodes
    {
        /// <summary>
        /// Code.
        /// </summary>
        [Column]
        public string _CODE { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Type.
        /// </summary>
        [Column]
        public string _TYPE { get; set; }
    }
}
