/*
 * One AltView content row: integer content id, extension, a long size, and type, product and
 * version text; unlike DtoDbAdmin_GetAltViewsContentInStorages it has no _GUID column.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetAltViewsContentInBase
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int _CONTENTID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _EXT { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public long _SIZE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _TYPE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
    }
}
