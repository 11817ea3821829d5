/*
 * Identifies a link by its parent and child type, product and version names, its link type name
 * and its id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinkGroupDto
    {
        public string ParentTypeName { get; set; }

        public string ParentProductName { get; set; }

        public string ParentVersion { get; set; }

        public string ChildTypeName { get; set; }

        public string ChildProductName { get; set; }

        public string ChildVersion { get; set; }

        public string LinkTypeName { get; set; }

        public int LinkId { get; set; }
    }
}
