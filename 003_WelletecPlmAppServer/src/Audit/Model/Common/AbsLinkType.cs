/*
 * Data holder pairing an id and link type name with version specifications.
 */
namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    public class AbsLinkType
    {
        public int Id { get; set; }
        public string LinkType { get; set; }
        public VersionSpecification[] Versions { get; set; }
    }
}
