/*
 * Pairs a type id with a sequence of GetTypeAttrsOutputDto rows.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class TypeAttrsGroupDto
    {
        public int TypeId { get; set; }
        public IEnumerable<GetTypeAttrsOutputDto> Attrs { get; set; }
    }
}
