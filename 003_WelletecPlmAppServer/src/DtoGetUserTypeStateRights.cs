/*
 * Groups five int values, each a public settable property tagged [Column]. None of them is
 * nullable, so each reads 0 on a new instance until it is assigned.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoGetUserTypeStateRights
    {
        [Column]
        public int _ID_USER { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
        [Column]
        public int _DEF_ACCESS { get; set; }
        [Column]
        public int _MAX_ACCESS { get; set; }
    }
}
