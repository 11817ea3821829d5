/*
 * Input for changing a type from Name to NewName, with key attribute, three bool options, icon
 * bytes with an UpdateIcon flag, state, alias and description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateTypeExInputDto 
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public string KeyAttr { get; set; } = null!;
        public bool Abstract { get; set; }
        /// <summary>
        /// Unlike NewTypeExInputDto, it carries no Document flag and no Parent name.
        /// </summary>
        public bool NoVersions { get; set; }
        public bool CanBeProject { get; set; }
        public byte[] Icon { get; set; } = null!;
        public string State { get; set; } = null!;
        public bool UpdateIcon { get; set; }
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
