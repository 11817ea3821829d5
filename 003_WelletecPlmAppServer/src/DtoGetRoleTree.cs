/*
 * Holds three int values and one string, each a public read-write property tagged with the
 * [Column] attribute from Welletec.Plm.Common.Mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoGetRoleTree
    {
        [Column]
        public int _PARENT { get; set; }
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _TYPE { get; set; }
    }
}
