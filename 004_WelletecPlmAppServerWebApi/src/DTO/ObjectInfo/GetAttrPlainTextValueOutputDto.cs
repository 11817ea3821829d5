/*
 * Result row for a plain-text attribute value, mapped by column name.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetAttrPlainTextValueOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        /// <summary>
        /// Held as raw bytes, not a string, and this class sets no text encoding for them.
        /// </summary>
        [Column("_TEXT")]
        public byte[] Text { get; set; }
    }
}
