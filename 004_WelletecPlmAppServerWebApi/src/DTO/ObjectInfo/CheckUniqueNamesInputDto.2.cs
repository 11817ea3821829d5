/*
 * Request body that lists type and product name pairs, with one ObjectData for each object to
 * check.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class CheckUniqueNamesInputDto
    {
        public ObjectData[] ObjectsData { get; set; }
    
        public class ObjectData
        {
            public string TypeName { get; set; }
        
            public string ProductName { get; set; }
        }
    }
}
