/*
 * One AltView content row: content, storage and service Guids plus the _IS_ANNOTATION flag; the
 * System import supplies Guid.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_AdmGetAltViewContentGUIDs
    {
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _CONTENTGUID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _STORAGEGUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _SERVICEGUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public bool _IS_ANNOTATION { get; set; }
    }
}
