/*
 * Holds five [Column] values. _LIMITDURATION is a plain int here, while DtoWFV_GetRoleTree
 * declares the same name as an int? under [ColumnNullable].
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetUserListForRole
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _FULLNAME { get; set; }
        [Column]
        public string _MAIL { get; set; }
        [Column]
        public int _LIMITDURATION { get; set; }
    }
}
