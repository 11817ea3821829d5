/*
 * Request input made of seven plain string properties with no defaults, so any value the caller
 * leaves out stays null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Scs3.AddTypeServerClass
    /// </summary>
    public class AddTypeServerClassInputDto
    {
        public string TypeName { get; set; }
        public string ServerName { get; set; }
        public string ClassName { get; set; }
        public string BoClass { get; set; }
        public string ProductSource { get; set; }
        public string StateSource { get; set; }
        public string Node { get; set; }
    }
}
