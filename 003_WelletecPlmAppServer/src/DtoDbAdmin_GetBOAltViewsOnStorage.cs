/*
 * One BOAltView row on a storage: id, CRC, size, location text, Guid, type name, product, version,
 * creation date and extension, all non-nullable Column properties.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetBOAltViewsOnStorage
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
		/// <summary>
		/// _CRC and _SIZE are long, while _ID is int.
		/// </summary>
		[Welletec.Plm.Common.Mapping.Column]
        public long _CRC { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _LOCATION { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _GUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _TYPENAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATEOFCREATE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _EXTENSION { get; set; }
    }
}
