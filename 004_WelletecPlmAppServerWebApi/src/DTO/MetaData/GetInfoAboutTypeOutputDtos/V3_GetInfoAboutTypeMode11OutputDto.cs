/*
 * One link-type result row. It uses the same columns as GetInfoAboutTypeMode11OutputDto, reads
 * direction and kind into enums, and adds the link alias from _LINK_ALIAS.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class V3_GetInfoAboutTypeMode11OutputDto
    {
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_DIRECTION")]
        public LinkTypeDirections Direction { get; set; }
        [Column("_ID_LINKTYPE")]
        public int IdLinkType { get; set; }
        [Column("_INVERSENAME")]
        public string InverseName { get; set; }
        [Column("_LINKICON")]
        public byte[]? LinkIcon { get; set; }
        [Column("_LINKORDER")]
        public int LinkOrder { get; set; }
        /// <summary>
        /// Kind is read as LinkTypeVariants here, while other row classes read _LINKKIND into an
        /// int or LinkTypeKinds.
        /// </summary>
        [Column("_LINKKIND")]
        public LinkTypeVariants LinkKind { get; set; }
        [Column("_LINK_ALIAS")]
        public string Alias { get; set; }
    }
    
}
