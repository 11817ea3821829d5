/*
 * Request and result shapes for reading a plain-text attribute: the input names a version, an
 * attribute name and a link id, and the result returns the text as raw bytes.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{

    public class GetAttrPlainTextValueInputDto
    {
        public int IdVersion { get; set; }
        public string? AttrName { get; set; }
        public int IdLink { get; set; }
    }

    public class GetAttrPlainTextValueOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_TEXT")]
        public byte[]? Text { get; set; }
    }

    /// <summary>
    /// Text1251 has no Column attribute, unlike the inherited properties, so it is not tied to any
    /// result column.
    /// </summary>
    public class GetAttrPlainTextValue1251OutputDto : GetAttrPlainTextValueOutputDto
    {
        public string? Text1251 { get; set; }
    }
}
