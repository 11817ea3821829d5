/*
 * Single-field request carrying the new type name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{

    public class TypeReportInputDto
    {
        public string NewTypeName { get; set; }    

    }
}
