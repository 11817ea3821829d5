/*
 * Has exactly the columns and types of DtoDbAdmin_GetFileStorageInfo, including int _MAX_SIZE
 * beside long _FREE_SPACE, so the two rows match property for property.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFileStorageInfoByGuid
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
