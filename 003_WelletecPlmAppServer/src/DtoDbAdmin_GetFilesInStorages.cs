/*
 * One file held on a storage: file id, name and Guid, the Guids of its storage and service, a long
 * size and a creation DateTime; no property here is nullable.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFilesInStorages
    {   
		[Welletec.Plm.Common.Mapping.Column]
        public int _FILE_ID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _FILE_NAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _FILE_GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _STORAGE_GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _SERVICE_GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATEOFCREATE { get; set; }
    }
}
