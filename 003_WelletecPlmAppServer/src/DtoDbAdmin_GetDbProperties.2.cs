/*
 * Holds a parameter name and value as strings, an integer type and a read-only flag; the value
 * stays a string whatever inParamType holds.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetDbProperties
    {
        [Column]
        public string     stParamName { get; set; }
        
        [Column]
        public string     stParamValue { get; set; }
        
        [Column]
        public int        inParamType { get; set; }

        [Column]
        public Boolean    biReadOnly { get; set; }
    }
}
