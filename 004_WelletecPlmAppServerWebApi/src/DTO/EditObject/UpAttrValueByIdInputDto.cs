/*
 * Updates one attribute of a version; the value stays a raw JsonElement so any JSON kind can be
 * passed, with a unit id and a Delete flag.
 */
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpAttrValueByIdInputDto
    {
        public int IdVersion { get; set; }

        public string AttrName { get; set; }

        public JsonElement AttrValue { get; set; }

        public string IdUnit { get; set; }

        public bool Delete { get; set; }
    }
}
