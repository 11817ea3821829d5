/*
 * Input that pairs a ClassId with a state name and a BindingObjectState; unset strings stay null
 * and ClassId reads 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Scs2.AddTypeStateBOState2
    /// </summary>
    public class AddTypeStateBOState2InputDto
    {
        public int ClassId { get; set; }
        public string StateName { get; set; }
        public string BindingObjectState { get; set; }
    }
}
