/*
 * One AltView row on a storage, with prefixed names kept as they stand: inId, stTypeName,
 * stProduct, stVersion, stRevisionNumber, stExtension, dtDateOfCreate, CRC, inSize and
 * uidContentGuid.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetAltViewsOnStorage
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int inId { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string stTypeName { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string stProduct { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string stVersion { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string stRevisionNumber { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string stExtension { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public DateTime dtDateOfCreate { get; set; }
		/// <summary>
		/// CRC and inSize are long, while inId is a 32-bit int.
		/// </summary>
		[Welletec.Plm.Common.Mapping.Column]
        public long CRC { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long inSize { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid uidContentGuid { get; set; }
	
    }
}
