/*
 * Extends the shared link fields of BaseLinkDto with a string measure id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class ExplodeLinkDto : BaseLinkDto
    {
        [Column("_ID_MEASURE")]
        public string idMeasure { get; set; }

    }
}
