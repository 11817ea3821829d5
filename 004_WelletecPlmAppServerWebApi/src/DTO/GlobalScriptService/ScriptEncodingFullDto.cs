/*
 * Full encoding transfer object; ConvertToDao copies id, name and description one to one into a
 * new ScriptEncodingFullDao, keeping a null description null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptEncodingFullDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public ScriptEncodingFullDao ConvertToDao()
        {
            return new ScriptEncodingFullDao()
            {
                Id = Id,
                Name = Name,
                Description = Description
            };
        }
    }
}
