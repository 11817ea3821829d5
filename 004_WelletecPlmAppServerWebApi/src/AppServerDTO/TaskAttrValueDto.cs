/*
 * Holds one task attribute as an id, a name and a nullable string value.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TaskAttrValueDto
    {
        [Column("_ID_ATTR")]
        public int idAttr { get; set; }

        [Column("_ATTRNAME")]
        public string attrName { get; set; }

        [Column("_ATTRVALUE")]
        public string? attrValue { get; set; }
    }
}
