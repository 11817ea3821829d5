/*
 * Main-file transfer object whose ConvertToDao copies the name, the path and the Linux-executable
 * flag into a new ScriptMainFileDao without change.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptMainFileDto
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsLinuxExecutable { get; set; }

        public ScriptMainFileDao ConvertToDao() 
        {
            return new ScriptMainFileDao
            {
                Name = this.Name,
                Path = this.Path,
                IsLinuxExecutable = this.IsLinuxExecutable,
            };
        }
    }
}
