/*
 * Holds one text value, _INFLAG, typed string rather than bool.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetHashFlag
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string _INFLAG { get; set; }
    }
}
