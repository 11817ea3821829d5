/*
 * Output row of a measure: an int id plus the Guid and display text set by the add and edit
 * inputs.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetMeasuresOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_GUID")]
        public string Guid { get; set; }
        [Column("_DISPLAY")]
        public string Display { get; set; }
    }
}
