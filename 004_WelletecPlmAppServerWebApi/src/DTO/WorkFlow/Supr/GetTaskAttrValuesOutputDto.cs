/*
 * Holds one task attribute row of id, name and nullable value. AttrName stays null until assigned.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTaskAttrValuesOutputDto
    {
        [Column("_ID_ATTR")]
        public int IdAttr { get; set; }

        [Column("_ATTRNAME")]
        public string AttrName { get; set; } = null!;

        [Column("_ATTRVALUE")]
        public string? AttrValue { get; set; }
    }
}
