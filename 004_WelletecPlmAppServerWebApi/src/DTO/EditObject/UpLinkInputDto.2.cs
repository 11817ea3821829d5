/*
 * Describes one link by parent and child type, product and version strings plus LinkId, with
 * minimum and maximum quantities, unit id, link type and a DelLink flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpLinkInputDto
    {
        public string ParentType { get; set; }

        public string ParentProduct { get; set; }

        public string ParentVersion { get; set; }

        public string ChildType { get; set; }

        public string ChildProduct { get; set; }

        public string ChildVersion { get; set; }

        public int LinkId { get; set; }

        /// <summary>
        /// A plain double, so it stays 0 when not set, as MaxQuantity does.
        /// </summary>
        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }

        public string UnitId { get; set; }

        public bool DelLink { get; set; }

        public string LinkType { get; set; }
    }
}
