/*
 * Describes a link to create between a parent and a child, each given both by version id and by
 * type, product and version strings, plus a quantity range, unit and link type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewLinkInputDto
    {
        public int ParentVersionId { get; set; }

        public string ParentType { get; set; }

        public string ParentProduct { get; set; }

        public string ParentVersion { get; set; }

        public int ChildVersionId { get; set; }

        public string ChildType { get; set; }

        public string ChildProduct { get; set; }

        public string ChildVersion { get; set; }

        public double MinQuantity { get; set; }


        public double MaxQuantity { get; set; }


        public string UnitId { get; set; }

        public string LinkType { get; set; }
    }
}
