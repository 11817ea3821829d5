/*
 * Related-type row carrying two separate ids, _ID_TYPETYPE and _ID, plus the type name and numeric
 * fields.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypesOutputDto
    {
        [Column("_ID_TYPETYPE")]
        public int TypeTypeId { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; } = null!;

        /// <summary>
        /// These fields are shorts and Inherited is an int, so none of them can be tested as a bool
        /// directly.
        /// </summary>
        [Column("_IS_QUANTITY")]
        public short IsQuantity { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_RULE")]
        public short Rule { get; set; }

        [Column("_IS_TRANS_RIGHT")]
        public short IsTransRight { get; set; }
    }
}
