/*
 * Names a type and an attribute by string, with two bool copy options for version and copy
 * creation.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetTypeAttributeCopyOptionsInputDto
    {
        public string TypeName { get; set; }
        public string AttributeName { get; set; }
        public bool CopyOnCreateVersion { get; set; }
        public bool CopyOnCreateCopy { get; set; }
    }
}
