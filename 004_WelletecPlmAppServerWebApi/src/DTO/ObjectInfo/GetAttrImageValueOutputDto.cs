using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// _ATTRTYPE maps straight to the AttributeTypes enum, so its values must match the enum's
    /// members.
    /// </summary>
    public class GetAttrImageValueOutputDto
    {
        /// <summary>
        /// ИД атрибута
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Тип атрибута
        /// </summary>
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        /// <summary>
        /// Доступ
        /// </summary>
        [Column("_ACCESS")]
        public int Access { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        [Column("_IMAGE")]
        public byte[] Image { get; set; }

        /// <summary>
        /// Значение в исходном формате
        /// </summary>
        [Column("_ORIGINAL_IMAGE")]
        public byte[] OriginalImage { get; set; }
    }
}
