/*
 * One filtered BOAltView row: integer _ID, _EXTENSION text and a long _SIZE.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetBOAltViewsInBaseByFilter
    {        
		[Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _EXTENSION { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
    }
}
