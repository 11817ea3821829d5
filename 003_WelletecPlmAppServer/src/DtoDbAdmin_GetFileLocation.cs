/*
 * Locates one file: the storage's integer id and Guid, plus a service Guid.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFileLocation
    {

		[Welletec.Plm.Common.Mapping.Column]
        public int _FILESTORAGEID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _FILESTORAGEGUID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _SERVICEGUID { get; set; }

    }
}
