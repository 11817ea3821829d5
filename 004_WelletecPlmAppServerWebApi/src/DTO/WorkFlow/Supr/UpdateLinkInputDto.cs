/*
 * Carries a link id with LinkType, Lag and DateLag, the same fields as SuprNewLinkInputDto without
 * its two task ids.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class UpdateLinkInputDto
    {
        public int LinkId { get; set; }
        public int LinkType { get; set; }
        public int Lag { get; set; }
        public DateTime DateLag { get; set; }
    }
}
