/*
 * Names an object by type and product, and gives a new product name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpObjectInputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string NewProductName { get; set; }
    }
}
