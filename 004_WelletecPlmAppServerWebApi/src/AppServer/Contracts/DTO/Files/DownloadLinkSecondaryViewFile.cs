/*
 * Request contracts for downloading a secondary-view file, each identifying it in a different way.
 * One uses a link id and a revision plus file properties, one uses a revision plus properties, and
 * one uses a business-object version, revision and code.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.Files
{
    [DataContract]
    public class DownloadLinkSecondaryViewFileRequest
    {
        [DataMember(Name = "linkId")]
        public int LinkId { get; set; }

        [DataMember(Name = "revisionId")]
        public int RevisionId { get; set; }

        [DataMember(Name = "properties")]

        public FileProperties Properties { get; set; }
    }


    [DataContract]
    public class DownloadSecondaryViewFileRequest
    {
        [DataMember(Name = "revisionId")]
        public int RevisionId { get; set; }

        [DataMember(Name = "properties")]

        public FileProperties Properties { get; set; }
    }

    /// <summary>
    /// Unlike the other two requests, this one carries no FileProperties; it pairs a version id
    /// with a revision id and a string code.
    /// </summary>
    [DataContract]
    public class DownloadBoSecondaryViewFileRequest
    {
        [DataMember(Name = "versionId")]
        public int VersionId { get; set; }

        [DataMember(Name = "revisionId")]
        public int RevisionId { get; set; }

        [DataMember(Name = "code")]
        public string Code { get; set; }
    }
}
