/*
 * Input defining a type, like NewTypeExInputDto but with an integer ViewerId in place of alias and
 * description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewTypeInputDto 
    {
        public string Name { get; set; } = null!;        
        public string KeyAttr { get; set; } = null!;        
        public bool Abstract { get; set; }        
        public bool NoVersions { get; set; }        
        public bool Document { get; set; }        
        public bool CanBeProject { get; set; }        
        public byte[] Icon { get; set; } = null!;        
        public string Parent { get; set; } = null!;        
        public string State { get; set; } = null!;        
        /// <summary>
        /// ViewerId is a plain int, so leaving it out yields 0 rather than null.
        /// </summary>
        public int ViewerId { get; set; }
    }
}
