/*
 * Four Column-tagged properties: an integer user id, user and full-name strings, and an integer
 * status with no range enforced here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetActorList
    {
        [Column]
        public int        inIdUser { get; set; }

        [Column]
        public string     stUser { get; set; }

        [Column]
        public string     stFullName { get; set; }

        [Column]
        public int        inStatus { get; set; }
    }
}
