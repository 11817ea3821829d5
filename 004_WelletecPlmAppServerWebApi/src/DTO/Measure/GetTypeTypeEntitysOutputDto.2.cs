/*
 * Output row of measures on a type-to-type link: the measure id and name, with a Default flag held
 * as a short.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetTypeTypeEntitysOutputDto
    {
        [Column("_ID_MEASURE")]
        public string MeasureId { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_DEFAULT")]
        public short Default { get; set; }
    }
}
