/*
 * Carries four int values tagged [Column]. Because int is a non-nullable value type, none of them
 * can hold null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoSYNC_GetChangeGroupsDecisions
    {
        [Column]
        public int _GROUPPKG { get; set; }
        [Column]
        public int _RESOLUTION { get; set; }
        [Column]
        public int _DEFRESOLUTION { get; set; }
        [Column]
        public int _STATUS { get; set; }
    }
}
