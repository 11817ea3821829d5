/*
 * Names a parent object by type, product and version strings and the object to insert by the same
 * three names, plus link, state name and a KeyInsert flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class InsertObjectInputDto
    {
        public string ParentType { get; set; }
        public string ParentProduct { get; set; }
        public string ParentVersion { get; set; }
        public string TypeName { get; set; }
        public string ProductName { get; set; }
        public string VersionNumber { get; set; }
        public string Link { get; set; }
        public string StateName { get; set; }
        public bool KeyInsert { get; set; }
    }
}
