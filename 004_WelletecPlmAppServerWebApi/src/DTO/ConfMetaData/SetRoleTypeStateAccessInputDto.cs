/*
 * Names type, state and group by string, with default and maximum AccessLevels and a create flag
 * but no delete flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetRoleTypeStateAccessInputDto
    {
        public string TypeName { get; set; }
        public string StateName { get; set; }
        public string GroupName { get; set; }
        public AccessLevels DefLevel { get; set; }
        public AccessLevels MaxLevel { get; set; }
        public bool CanCreate { get; set; }
    }
}
