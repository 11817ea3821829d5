/*
 * Plain data carrier for one link from a parent version to a child version, with a link type name,
 * minimum and maximum quantity and a unit identifier.
 */
namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class AddLinkModel
    {
        public int ParentVersionId { get; set; }

        public int ChildVersionId { get; set; }

        public string LinkTypeName { get; set; }

        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }

        public string UnitGuid { get; set; }
    }
}
