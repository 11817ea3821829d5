/*
 * Groups CheckUniqueNameOutputDto results under one type name and product name; it carries no
 * column tags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class ObjectUniqueNamesGroupDto
    {
        public string TypeName { get; set; }
    
        public string ProductName { get; set; }
    
        public IEnumerable<CheckUniqueNameOutputDto> ObjectVersions { get; set; }
    }
}
