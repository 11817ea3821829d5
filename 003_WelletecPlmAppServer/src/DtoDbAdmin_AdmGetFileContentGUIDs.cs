/*
 * One file content row: file, storage and service Guids, the _IS_ON_OLD_ARCHIVE and _IS_PRELOADED
 * flags, and an integer _LOCK_ID; every property is a non-nullable type marked with Column.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_AdmGetFileContentGUIDs
    {
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _FILEGUID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _STORAGEGUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _SERVICEGUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public bool _IS_ON_OLD_ARCHIVE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public bool _IS_PRELOADED { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public int _LOCK_ID { get; set; }
    }
}
