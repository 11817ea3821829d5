/*
 * Data holder for an occurrence: id, structure and link type names, version specifications and one
 * child family specification.
 */
namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    public class AbsOccurrenceType
    {
        public int Id { get; set; }
        public string Structure { get; set; }
        public string LinkType { get; set; }
        public VersionSpecification[] Versions { get; set; }
        public VersionSpecification ChildFamily { get; set; }
    }
}
