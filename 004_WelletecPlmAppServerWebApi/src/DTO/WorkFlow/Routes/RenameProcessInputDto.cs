/*
 * Carries a process's new name; nothing here validates it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public sealed class RenameProcessInputDto
    {
        public string NewName  { get; set; }
    }
}
