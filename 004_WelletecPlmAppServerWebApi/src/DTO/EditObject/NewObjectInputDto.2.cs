/*
 * Data for one new object: type and state names, a key attribute value, and a project flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectInputDto
    {
        public string TypeName { get; set; }

        public string StateName { get; set; }

        public string KeyAttribute { get; set; }

        public bool IsProject { get; set; }
    }
}
