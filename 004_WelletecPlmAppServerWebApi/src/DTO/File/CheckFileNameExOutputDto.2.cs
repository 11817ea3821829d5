/*
 * Describes the result row of a file-name check. It holds the file and document ids; the type,
 * product and version; old and new names with the old size and CRC; the timestamps; the lock and
 * done markers; and the user involved. Each property is tagged with its column name.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    public class CheckFileNameExOutputDto
    {
        [Column("_ID_FILE")]
        public int IdFile { get; set; }

        [Column("_ID_DOCUMENT")]
        public int IdDocument { get; set; }

        [Column("_TYPE")]
        public string? Type { get; set; }

        [Column("_PRODUCT")]
        public string? Product { get; set; }

        [Column("_VERSION")]
        public string? Version { get; set; }

        /// <summary>
        /// The Old and New fields come in parallel pairs for the name and the local name, matching
        /// the FileName and Localname sent in the check request. Only the old side carries a size
        /// and a CRC.
        /// </summary>
        [Column("_OLD_NAME")]
        public string? OldName { get; set; }

        [Column("_OLD_LOCALNAME")]
        public string? OldLocalname { get; set; }

        [Column("_OLD_SIZE")]
        public int OldSize { get; set; }

        [Column("_OLD_CRC")]
        public int OldCrc { get; set; }

        [Column("_NEW_NAME")]
        public string? NewName { get; set; }

        [Column("_NEW_LOCALNAME")]
        public string? NewLocalname { get; set; }

        /// <summary>
        /// DateOfCreate and Modified are non-nullable DateTime values, so they can never hold null.
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        [Column("_MODIFIED")]
        public DateTime Modified { get; set; }

        /// <summary>
        /// IdLock and Done are plain ints rather than nullable ints or bools, so they always hold a
        /// number.
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        [Column("_DONE")]
        public int Done { get; set; }

        [Column("_USERNAME")]
        public string? Username { get; set; }

        [Column("_FULLNAME")]
        public string? Fullname { get; set; }
    }
}
