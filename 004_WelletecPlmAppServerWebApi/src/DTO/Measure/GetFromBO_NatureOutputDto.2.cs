/*
 * Output row of a nature entry: Guid and display strings plus an int tag, the same shape as
 * GetFromBO_UnitOutputDto.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetFromBO_NatureOutputDto
    {
        [Column("_GUID")]
        public string Guid { get; set; }
        [Column("_DISPLAY")]
        public string Display { get; set; }
        [Column("_TAG")]
        public int Tag { get; set; }
    }
}
