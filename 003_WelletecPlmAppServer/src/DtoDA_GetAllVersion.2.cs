/*
 * Pairs a version string with its integer id as two Column-tagged properties, both plain
 * read-write values.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAllVersion
    {
        [Column]
        public string _VERSION
        {
            get;
            set;
        }
        
        [Column]
        public int _ID_VERSION
        {
            get;
            set;
        }
    }
}
