/*
 * Describes a link from PriorTaskId to SuccTaskId, with an int LinkType, an int Lag and a separate
 * DateTime DateLag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class SuprNewLinkInputDto
    {
        public int PriorTaskId { get; set; }
        public int SuccTaskId { get; set; }
        public int LinkType { get; set; }
        public int Lag { get; set; }
        public DateTime DateLag { get; set; }
    }
}
