/*
 * Has the same columns as DtoDbAdmin_GetAltViewsContentInBase plus a _GUID of type Guid, which is
 * why System is imported; _SIZE is long, so sizes beyond the int range still fit.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetAltViewsContentInStorages
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int _CONTENTID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _EXT { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _TYPE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
    }
}
