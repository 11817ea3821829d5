/*
 * Has the same single _SUBS text column as DtoDbAdmin_GetSubsForUnload.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetSubsForUnloadOrg
    {

        [Welletec.Plm.Common.Mapping.Column]
        public string _SUBS { get; set; }
    }
}
