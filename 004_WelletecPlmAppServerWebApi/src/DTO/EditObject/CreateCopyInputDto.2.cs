/*
 * Describes a copy of a version: the source VersionId, target product and state names, an integer
 * Params value, and the files to copy with their new names.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class CreateCopyInputDto
    {
        public int VersionId { get; set; }

        public string ProductName { get; set; }

        public string StateName { get; set; }

        public int Params { get; set; }

        /// <summary>
        /// Starts as an empty list, so an omitted file list reads as zero files rather than null.
        /// </summary>
        public List<FileInfo> FileList { get; set; } = new List<FileInfo>();
    }

    public class FileInfo
    {
        public string Filename { get; set; }

        public string Localname { get; set; }

        public string NewFilename { get; set; }

        public string NewLocalname { get; set; }
    }
}
