/*
 * Link entry values: CAD key and placement, representation key, and minimum and maximum quantity.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateLinkEntryInputDto
    {
        public string CadKey { get; set; }

        public string CadPlacement { get; set; }

        public string BoRepresentationKey { get; set; }

        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }
    }
}
