/*
 * Encoding reference with an id and a name, embedded in the script DTOs.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptEncodingDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
