/*
 * Input naming a type and the server to bind to it; both stay null if omitted.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Scs3.BindServerToType
    /// </summary>
    public class BindServerToType3InputDto
    {
        public string TypeName { get; set; }
        public string ServerName { get; set; }
    }
}
