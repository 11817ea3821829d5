/*
 * Output row for a document's attribute determinations: the relation-type attribute id along with
 * its type and attribute names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetDocDeterAttrsOutputDto
    {
        [Column("_ID_TYPEATTR")]
        public int RelationTypeAttributeId { get; set; }
        [Column("_TYPE")]
        public string TypeName { get; set; }
        [Column("_ATTR")]
        public string AttributeName { get; set; }
    }
}
