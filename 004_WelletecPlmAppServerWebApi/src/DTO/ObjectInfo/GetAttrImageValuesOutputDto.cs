/*
 * Result row for one of several image attribute values, read by the column names given in the
 * Column attributes.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetAttrImageValuesOutputDto
    {
        /// <summary>
        /// The row id here is separate from AttrId. Unlike GetAttrImageValueOutputDto, _ID here is
        /// not the attribute id; that id comes from _ATTRID.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// ИД атрибута
        /// </summary>
        [Column("_ATTRID")]
        public int AttrId { get; set; }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_ATTRNAME")]
        public string AttrName { get; set; }
        
        [Column("_IMAGE")]
        public byte[] Image { get; set; }

        [Column("_ORIGINAL_IMAGE")]
        public byte[] OriginalImage { get; set; }
    }
}
