/*
 * Row carrying a single name, tagged with the _NAME column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode9OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
    }
}
