/*
 * Wraps a single int tagged with the _DOCUMENT column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class DocumentDto
    {
        [Column("_DOCUMENT")]
        public int document { get; set; }
    }
}
