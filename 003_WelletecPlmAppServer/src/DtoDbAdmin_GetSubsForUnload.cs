/*
 * Holds a single _SUBS text column per row.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetSubsForUnload
    {

        [Welletec.Plm.Common.Mapping.Column]
        public string _SUBS { get; set; }
    }
}
