/*
 * Carries the new BO object as a single string value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewBoObjectInputDto
    {
        public string NewBoObject { get; set; }
    }
}
