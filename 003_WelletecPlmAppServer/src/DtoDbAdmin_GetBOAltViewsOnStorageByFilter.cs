/*
 * Has the same _ID, _EXTENSION and _SIZE columns as DtoDbAdmin_GetBOAltViewsInBaseByFilter plus a
 * _GUID, which needs the System import.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetBOAltViewsOnStorageByFilter
    {        
		[Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _EXTENSION { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID { get; set; }
    }
}
