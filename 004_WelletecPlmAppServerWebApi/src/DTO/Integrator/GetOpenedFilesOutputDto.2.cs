/*
 * Output row for an opened file, with the same members and column names as
 * GetEditedDocumentsOutputDto. It holds parent link data, the version's type, product and version,
 * file names, the use case id and a status.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class GetOpenedFilesOutputDto
    {
        /// <summary>
        /// IdLink and IdParent identify the link and its parent, and ParentType, ParentProduct and
        /// ParentVersion describe that parent.
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }
        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }
        /// <summary>
        /// IdVersion with Type, Product and Version describe the file's own version, separately
        /// from the parent's.
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        /// <summary>
        /// FileName and LocalName are two separate strings, the stored name and the local one.
        /// </summary>
        [Column("_FILENAME")]
        public string FileName { get; set; }
        [Column("_LOCALNAME")]
        public string LocalName { get; set; }
        [Column("_ID_USECASE")]
        public int IdUseCase { get; set; }
        [Column("_STATUS")]
        public int Status { get; set; }
    }
}
