/*
 * Holds an entry id and family key with an integer _ORDER, a type id and a product string, all
 * tagged as required Column values.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetAbsEntriesPath
    {
        [Column]
        public int _ID_ABSENTRY { get; set; }
        [Column]
        public Guid _FAMILY_KEY { get; set; }
        [Column]
        public int _ORDER { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
    }
}
