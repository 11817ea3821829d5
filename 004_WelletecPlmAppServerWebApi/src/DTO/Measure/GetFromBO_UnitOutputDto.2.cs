/*
 * Output row of a unit entry: Guid and display strings plus an int tag, the same shape as
 * GetFromBO_NatureOutputDto.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetFromBO_UnitOutputDto
    {
        [Column("_GUID")]
        public string Guid { get; set; }
        [Column("_DISPLAY")]
        public string Display { get; set; }
        [Column("_TAG")]
        public int Tag { get; set; }
    }
}
