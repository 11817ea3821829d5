/*
 * Input naming a type and an attribute, with two flags for copying on a new version and on a copy.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetTypeAttributeCopyOptionsInputDto
    {
        public string TypeName { get; set; } = null!;
        public string AttributeName { get; set; } = null!;
        public bool CopyOnCreateVersion { get; set; }
        public bool CopyOnCreateCopy { get; set; }
    }
}
