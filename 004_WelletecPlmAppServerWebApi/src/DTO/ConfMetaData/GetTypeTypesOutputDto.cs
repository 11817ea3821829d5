/*
 * Describes one type-to-type row: the link-row id TypeTypeId, an id and type name, a quantity
 * flag, inheritance, a TypesLinkRules rule and a rights-transfer flag, each bound to its column
 * through the mapping attribute.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypesOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID_TYPETYPE")]
        public int TypeTypeId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_TYPE")]
        public string Type { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_QUANTITY")]
        public short IsQuantity { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_RULE")]
        public TypesLinkRules Rule { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_TRANS_RIGHT")]
        public short IsTransRight { get; set; }
    }
}
