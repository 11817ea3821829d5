/*
 * Encoding record with an id, a name and an optional description, each marked as a mapping column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptEncodingFullDao
    {
        [Column]
        public int Id { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public string? Description { get; set; }
    }
}
