/*
 * Three Column-tagged properties: an integer group id, its name and an integer type; the same
 * three names and types head DtoDA_GetInfoAboutVersion_20.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetGroupsForObject
    {
        [Column]
        public int _ID_GROUPCHANGE
        {
            get;
            set;
        }

        [Column]
        public string _GROUPCHANGE_NAME
        {
            get;
            set;
        }

        [Column]
        public int _GROUPCHANGE_TYPE
        {
            get;
            set;
        }
    }
}
