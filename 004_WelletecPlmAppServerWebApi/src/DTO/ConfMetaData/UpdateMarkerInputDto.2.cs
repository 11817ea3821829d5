/*
 * Input for changing a marker from Name to NewName, with default value, list, OnlyListItems, alias
 * and description; unlike NewMarkerInputDto it has no Type member.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateMarkerInputDto
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public string DefaultValue { get; set; } = null!;
        public string List { get; set; } = null!;
        public bool OnlyListItems { get; set; } = false;
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
