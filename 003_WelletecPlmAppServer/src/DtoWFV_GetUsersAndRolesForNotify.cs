/*
 * Holds one non-nullable pair of ints, a _USER_ID and a _ROLE.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetUsersAndRolesForNotify
    {
        [Column]
        public int _USER_ID { get; set; }
        [Column]
        public int _ROLE { get; set; }
    }
}
