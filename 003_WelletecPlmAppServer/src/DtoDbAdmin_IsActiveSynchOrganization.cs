/*
 * Holds _IS_ACTIVE as an integer, not a bool.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_IsActiveSynchOrganization
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _IS_ACTIVE { get; set; }
    }
}
