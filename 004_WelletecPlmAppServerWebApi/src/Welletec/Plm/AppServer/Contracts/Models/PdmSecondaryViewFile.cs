/*
 * Secondary-view file model for the IPdmFile contract, holding its id, link, document and project
 * ids, path and properties.
 */
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models;

[DataContract]
public class PdmSecondaryViewFile : IPdmFile
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "linkId")]
    public int LinkId { get; set; }

    [DataMember(Name = "documentId")]
    public int DocumentId { get; set; }

    [DataMember(Name = "projectId")]
    public int ProjectId { get; set; }

    [DataMember(Name = "path")]
    public FilePath Path { get; set; }

    [DataMember(Name = "properties")]
    public FileProperties Properties { get; set; }

    /// <summary>
    /// Fixed answers for the interface: never read-only and never forced to a unique name.
    /// </summary>
    public bool IsReadOnly => false;

    public bool ForceUniqueName => false;
}
