/*
 * Result row holding an integer _ERRCODE and its _ERRORMESSAGE text.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetConfigPool
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ERRCODE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _ERRORMESSAGE { get; set; }
    }
}
