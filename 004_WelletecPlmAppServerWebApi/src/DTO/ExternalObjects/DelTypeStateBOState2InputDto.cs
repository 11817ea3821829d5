/*
 * Input naming the binding to remove by ClassId, StateName and BoState; omitted strings stay null
 * and ClassId reads 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Scs2.DelTypeStateBOState2
    /// </summary>
    public class DelTypeStateBOState2InputDto
    {
        public int ClassId { get; set; }
        public string StateName { get; set; }
        public string BoState { get; set; }
    }
}
