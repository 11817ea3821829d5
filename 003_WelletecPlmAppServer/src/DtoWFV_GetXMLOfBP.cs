/*
 * Wraps a single string property, _XML, tagged [Column]; it is null until it is assigned.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetXMLOfBP
    {
        [Column]
        public string _XML { get; set; }
    }
}
