/*
 * Request for one link. It addresses the link by parent and child type, product and version plus
 * LinkId, and carries min and max quantity, unit, link type and a DelLink flag.
 */
using Microsoft.AspNetCore.Http;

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
        public double MinQuantity { get; set; }
        public double MaxQuantity { get; set; }
        public string UnitId { get; set; }
        public bool DelLink { get; set; }
        public string LinkType { get; set; }
    }
}
