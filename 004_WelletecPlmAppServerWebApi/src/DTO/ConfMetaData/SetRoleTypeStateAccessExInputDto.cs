/*
 * Default and maximum AccessLevels with create and delete flags; this class names no type, state
 * or group itself.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetRoleTypeStateAccessExInputDto
    {
        public AccessLevels DefaultLevel { get; set; }
        public AccessLevels MaxLevel { get; set; }
        public bool CanCreate { get; set; }
        public bool CanDelete { get; set; }
    }
}
