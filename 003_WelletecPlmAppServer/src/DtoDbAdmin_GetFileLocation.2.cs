/*
 * Holds an integer storage id with two Guids; both Guids are non-nullable and read Guid.Empty
 * until set.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFileLocation
    {
        [Column]
        public int _FILESTORAGEID { get; set; }

        [Column]
        public Guid _FILESTORAGEGUID { get; set; }

        [Column]
        public Guid _SERVICEGUID { get; set; }
    }
}
