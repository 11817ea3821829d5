/*
 * Holds a single state type name under the _NAME column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class StateTypeDto
    {
        [Column("_NAME")]
        public string name { get; set; }
    }
}
