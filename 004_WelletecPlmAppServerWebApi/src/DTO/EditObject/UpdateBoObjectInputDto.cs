/*
 * Carries the updated BO object as a single string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateBoObjectInputDto
    {
        public string UpdatedBoObject { get; set; }
    }
}
