/*
 * Main script file record holding a name, a path and a Linux-executable flag, all marked as
 * mapping columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptMainFileDao
    {
        [Column]
        public string Name { get; set; }

        [Column]
        public string Path { get; set; }

        [Column]
        public bool IsLinuxExecutable { get; set; }
    }
}
