/*
 * Row holder for one file entry with int ids, names and three Guids. Each Guid left unset stays
 * Guid.Empty, and each int left unset stays zero.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetCryptedFile
    {
        [Column()]
        public int inIdFile { get; set; }

        [Column()]
        public string stName { get; set; }

        [Column()]
        public string stLocalName { get; set; }

        [Column()]
        public int IdInBase { get; set; }

        [Column()]
        public Guid uidServiceGuid { get; set; }

        [Column()]
        public Guid uidStorageGuid { get; set; }

        [Column()]
        public Guid uidFileGuid { get; set; }

        [Column()]
        public int IdDocument { get; set; }
    }
}
