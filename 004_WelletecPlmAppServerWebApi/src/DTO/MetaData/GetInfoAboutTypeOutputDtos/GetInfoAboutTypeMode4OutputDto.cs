/*
 * One result row describing a link type available to a type. It holds the link type's id, names,
 * icon and order, plus its kind, direction, a create flag and a quantity setting. Kind, direction
 * and quantity are read into enums.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode4OutputDto
    {
        [Column("_NAME")]
        public string TypeName { get; set; }
        
        [Column("_ID_LINKTYPE")]
        public int LinkTypeId { get; set; }
        
        [Column("_LINKTYPE")]
        public string LinkTypeName { get; set; }
        
        [Column("_INVERSENAME")]
        public string LinkTypeInverseName { get; set; }
        
        [Column("_LINKICON")]
        public byte[]? LinkTypeIcon { get; set; }
        
        [Column("_LINKORDER")]
        public int LinkTypeOrder { get; set; }
        
        /// <summary>
        /// The same _LINKKIND column is read as LinkTypeKinds here but as LinkTypeVariants in
        /// V3_GetInfoAboutTypeMode11OutputDto.
        /// </summary>
        [Column("_LINKKIND")]
        public LinkTypeKinds LinkTypeKind { get; set; }
        
        [Column("_DIRECTION")]
        public LinkTypeDirections LinkTypeDirection { get; set; }
        
        [Column("_CANCREATE")]
        public int CanCreate { get; set; }
        
        /// <summary>
        /// This is filled from _IS_QUANTITY but typed as the LinkTypeQuantityDirections enum, not
        /// as an int flag.
        /// </summary>
        [Column("_IS_QUANTITY")]
        public LinkTypeQuantityDirections IsQuantity { get; set; }
    }
}
