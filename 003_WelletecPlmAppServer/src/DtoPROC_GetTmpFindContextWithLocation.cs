/*
 * Pairs a required integer id with an object location string.
 */
using System;
using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetTmpFindContextWithLocation
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public String _OBJECT_LOCATION { get; set; }
    }
}
