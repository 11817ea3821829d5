/*
 * Holds a file's integer id, name and local name, two further integer ids, and three Guids.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetCryptedFiles
    {
        [Column]
        public int        inIdFile { get; set; }
    
        [Column]
        public string     stName { get; set; }
    
        [Column]
        public string     stLocalName { get; set; }

        [Column]
        public int     IdInBase { get; set; }

        /// <summary>
        /// The three Guid properties are non-nullable and read Guid.Empty until assigned.
        /// </summary>
        [Column]
        public Guid     uidServiceGuid { get; set; }

        [Column]
        public Guid     uidStorageGuid { get; set; }

        [Column]
        public Guid     uidFileGuid { get; set; }

        [Column]
        public int     IdDocument { get; set; }
    }
}
