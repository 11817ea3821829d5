/*
 * Input for changing a type, like UpdateTypeExInputDto but with an integer ViewerId in place of
 * alias and description; ViewerId is 0 when omitted.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateTypeInputDto
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public string KeyAttr { get; set; } = null!;
        public bool Abstract { get; set; }
        public bool NoVersions { get; set; }
        public bool CanBeProject { get; set; }
        public byte[] Icon { get; set; } = null!;
        public string State { get; set; } = null!;
        public bool UpdateIcon { get; set; }
        public int ViewerId { get; set; } 
    }
}
