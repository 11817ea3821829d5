/*
 * Identifies an object by type and product name, and carries a NewProductName value.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpObjectInputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }
        
        public string NewProductName { get; set; }
    }
}
