/*
 * Input like SetTypeAttributeCopyOptionsInputDto but keyed by parent, child and link type names as
 * well as the attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetTypeLinkAttributeCopyOptionsInputDto
    {
        public string ParentTypeName { get; set; } = null!;
        public string ChildTypeName { get; set; } = null!;
        public string LinkTypeName { get; set; } = null!;
        public string AttributeName { get; set; } = null!;
        public bool CopyOnCreateVersion { get; set; }
        public bool CopyOnCreateCopy { get; set; }
    }
}
