/*
 * Plain property bags with no behaviour except two read-only properties on
 * GetAttributesValuesInputDto that flatten its id arrays into comma-separated strings. One output
 * type ties each property to an underscore-prefixed column name through a Column attribute.
 * Another adds a Text field to the shared AttrPlainTextValueDto.
 */
using Welletec.Plm.Common.Mapping;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    public class AttrPlainTextValueOutputDto : AppServerDTO.AttrPlainTextValueDto
    {
        public string Text { get; set; }
    }

    public class ObsoleteCheckUniqueNameOutputDto
    {
        /// <summary>
        /// The attribute strings, not the property names, link each property to its column, so
        /// spellings such as _VERSION_DATE_MODIFITY must stay as written.
        /// </summary>
        [Column("_ID_VERSION")]
        public int Id { get; set; }
        [Column("_PRODUCT")]
        public string Name { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_STATE")]
        public string StateName { get; set; }
        [Column("_TYPE")]
        public string TypeName { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
        [Column("_LOCKID")]
        public int LockId { get; set; }
        [Column("_USERNAME")]
        public string UserName { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime VersionDateModifity { get; set; }
        [Column("_OWNER_ID")]
        public int OwnerId { get; set; }
        [Column("_DELLOCKID")]
        public int DelLockId { get; set; }
    }

    public class DownloadAllFilesInputDto
    {
        public string TypeName { get; set; }
        public string ProductName { get; set; }
        public string VersionNumber { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }

    public class GetAttributesValuesInputDto
    {
        public int?[] Ids { get; set; }
        public int?[] AttrIds { get; set; }
        public int Mode { get; set; }
        /// <summary>
        /// string.Join writes a null element as an empty entry, so Ids {1, null, 3} gives "1,,3". A
        /// null Ids array makes this getter throw ArgumentNullException.
        /// </summary>
        public string stIds { get { return string.Join(",", Ids); } }
        /// <summary>
        /// Same joining rule as stIds, applied to AttrIds.
        /// </summary>
        public string stAttrIds { get { return string.Join(",", AttrIds); } }
    }

    public class GetInfoAboutOwnerDto
    {
        public int[] IdsVersion { get; set; }
    }

    public class ObsoleteNewObjectInputDto
    {
        public string TypeName { get; set; }
        public string StateName { get; set; }
        public string ProductName { get; set; }
        public bool IsProject { get; set; }
    }
}
