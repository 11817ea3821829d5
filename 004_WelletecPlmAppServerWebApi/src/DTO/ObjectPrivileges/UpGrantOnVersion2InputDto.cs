/*
 * Input naming a version by type, product, version text and VersionId, and a subject by id and
 * type, together with a privileges int and a Delete flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class UpGrantOnVersion2InputDto
    {
        public string Type { get; set; }

        public string Product { get; set; }

        public string Version { get; set; }

        public int VersionId { get; set; }

        public int IdSubject { get; set; }

        public int SubjectType { get; set; }

        public int Privileges { get; set; }

        public bool Delete { get; set; }
    }
}
