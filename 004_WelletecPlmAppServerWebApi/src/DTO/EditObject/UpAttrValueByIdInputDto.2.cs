/*
 * Targets a version attribute by id and name; AttrValue stays raw JSON so any value kind can pass,
 * alongside a unit id and a Delete flag.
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
