/*
 * Request that changes one subject's privileges on a version, named by type, product and version
 * text and also by VersionId.
 */
using System.Xml.Serialization;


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

        /// <summary>
        /// A single int, and this class gives it no range.
        /// </summary>
        public int Privileges { get; set; }

        public bool Delete { get; set; }
    }
}
