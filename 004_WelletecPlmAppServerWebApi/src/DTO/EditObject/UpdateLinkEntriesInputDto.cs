/*
 * Update for one entry: the quantity range is always sent, while CAD placement, BO representation
 * key and CAD key each come with their own NeedUpdate flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateLinkEntriesInputDto
    {
        public int LinkEntryId { get; set; }

        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }

        public string CadPlacement { get; set; }

        public bool NeedUpdateCadPlacement { get; set; }


        public string BORepresentationKey { get; set; }

        public bool NeedUpdateBORepresentationKey { get; set; }

        public string CadKey { get; set; }

        public bool NeedUpdateCadKey { get; set; }
    }
}
