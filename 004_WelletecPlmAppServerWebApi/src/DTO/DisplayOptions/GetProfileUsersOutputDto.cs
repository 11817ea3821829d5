/*
 * Row pairing a profile name with a user's actor id, login and full name. A Column attribute binds
 * each of these to a result column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class GetProfileUsersOutputDto
    {
        [Column("_PROFILE_NAME")]
        public string ProfileName { get; set; }

        [Column("_ACTOR_ID")]
        public int UserActorId { get; set; }

        [Column("_USER_NAME")]
        public string UserLogin { get; set; }

        [Column("_USER_FULL_NAME")]
        public string UserFullName { get; set; }
    }
}
