/*
 * Identifies an attribute by parent, child and link type names plus the attribute name, with bool
 * copy-on-version and copy-on-copy options.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetTypeLinkAttributeCopyOptionsInputDto
    {
        public string ParentTypeName { get; set; }
        public string ChildTypeName { get; set; }
        public string LinkTypeName { get; set; }
        public string AttributeName { get; set; }
        public bool CopyOnCreateVersion { get; set; }
        public bool CopyOnCreateCopy { get; set; }
    }
}
