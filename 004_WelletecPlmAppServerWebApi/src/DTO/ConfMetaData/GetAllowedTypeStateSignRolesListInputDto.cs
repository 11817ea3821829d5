/*
 * Asks by int type and state ids; an id left unset is 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAllowedTypeStateSignRolesListInputDto
    {
        public int TypeId { get; set; }

        public int StateId { get; set; }
    }
}
