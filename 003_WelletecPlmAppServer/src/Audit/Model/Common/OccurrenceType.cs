/*
 * Extends LinkAccess with the name of the parent structure.
 */
namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    public class OccurrenceType : LinkAccess
    {
        public string ParentStructureName { get; set; }
    }
}
