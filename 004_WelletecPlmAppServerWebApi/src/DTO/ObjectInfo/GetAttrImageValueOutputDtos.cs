/*
 * Row shapes for reading image-valued attributes. Each property is tied to the result column named
 * in its Column attribute. The two single-attribute shapes carry the same column set: id, name,
 * attribute type as the AttributeTypes enum, an integer access value, and two image columns.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetAttrImageValueByIdOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_ACCESS")]
        public int Access { get; set; }
        [Column("_IMAGE")]
        public byte[]? Image { get; set; }
        /// <summary>
        /// OriginalImage is a separate nullable byte array read from its own column, next to Image.
        /// </summary>
        [Column("_ORIGINAL_IMAGE")]
        public byte[]? OriginalImage { get; set; }
    }
    public class GetAttrImageValueOutputDto
    {

        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_ACCESS")]
        public int Access { get; set; }
        [Column("_IMAGE")]
        public byte[]? Image { get; set; }
        [Column("_ORIGINAL_IMAGE")]
        public byte[]? OriginalImage { get; set; }
    }

    /// <summary>
    /// The list shape drops type and access. It pairs the row id with the owning attribute's id and
    /// name, so one result can hold images from several attributes.
    /// </summary>
    public class GetAttrImageValuesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_ATTRID")]
        public int AttrId { get; set; }
        [Column("_ATTRNAME")]
        public string? AttrName { get; set; }
        [Column("_IMAGE")]
        public byte[]? Image { get; set; }
        [Column("_ORIGINAL_IMAGE")]
        public byte[]? OriginalImage { get; set; }
    }
}
