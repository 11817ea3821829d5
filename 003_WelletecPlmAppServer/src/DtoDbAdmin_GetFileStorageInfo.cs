/*
 * One file storage row: id, Guid, name, an integer _MAX_SIZE and a long _FREE_SPACE; the two size
 * columns differ in width, int versus long.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFileStorageInfo
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public int _MAX_SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _FREE_SPACE { get; set; }

    }
}
