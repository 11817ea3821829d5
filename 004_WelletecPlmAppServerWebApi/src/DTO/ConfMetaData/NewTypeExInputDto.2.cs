/*
 * Input defining a type: name, key attribute, four bool options, icon bytes, parent and state
 * names, alias and description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewTypeExInputDto 
    {
        public string Name { get; set; } = null!;        
        public string KeyAttr { get; set; } = null!;        
        /// <summary>
        /// The four bool options default to false, so any that are not given stay false.
        /// </summary>
        public bool Abstract { get; set; }        
        public bool NoVersions { get; set; }        
        public bool Document { get; set; }        
        public bool CanBeProject { get; set; }        
        public byte[] Icon { get; set; } = null!;
        public string Parent { get; set; } = null!;        
        public string State { get; set; } = null!;        
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
