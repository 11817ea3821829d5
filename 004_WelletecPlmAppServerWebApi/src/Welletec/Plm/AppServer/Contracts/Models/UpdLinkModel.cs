/*
 * Plain data carrier that updates an existing link, picked by id, with new quantity bounds and a
 * unit identifier.
 */
namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class UpdLinkModel
    {
        public int LinkId { get; set; }

        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }

        public string UnitGuid { get; set; }
    }
}
