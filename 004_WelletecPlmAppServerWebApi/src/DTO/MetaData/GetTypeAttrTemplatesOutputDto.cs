/*
 * Holds one attribute template row for a type: id, name, mask and description, plus IsActive and
 * Inherited, which are kept as int values rather than bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetTypeAttrTemplatesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_MASK")]
        public string Mask { get; set; }

        [Column("_DESCRIPTION")]
        public string Description { get; set; }

        [Column("_IS_ACTIVE")]
        public int IsActive { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }
    }
}
