/*
 * Gives the content, storage and service Guids of one BOAltView entry, all non-nullable Guid
 * columns.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetBOAltViewFAInfo
    {
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _CONTENTGUID { get; set; }        
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _STORAGEGUID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid _SERVICEGUID { get; set; }
    }
}
