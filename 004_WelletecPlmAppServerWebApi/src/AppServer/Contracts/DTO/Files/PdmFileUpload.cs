/*
 * Upload contracts for PDM files. The base upload carries the file id, path, properties and file
 * model. A secondary-view upload wraps only its file model. A project upload adds a project id and
 * a document id to the base fields.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.Files;

[DataContract]
public class PdmFileUpload
{
    [DataMember(Name = "fileId")]
    public int FileId
    {
        get; set;
    }

    [DataMember(Name = "filePath")]
    public FilePath FilePath
    {
        get; set;
    }

    [DataMember(Name = "fileProperties")]
    public FileProperties FileProperties
    {
        get; set;
    }

    [DataMember(Name = "file")]
    public PdmFile File
    {
        get; set;
    }
}



[DataContract]
public class SecondaryViewFileUpload
{
    [DataMember(Name = "file")]
    public PdmSecondaryViewFile File { get; set; }
}

/// <summary>
/// Inherits all four base members, so its serialized form holds six fields.
/// </summary>
[DataContract]
public class PdmProjectFileUpload : PdmFileUpload
{
    [DataMember(Name = "projectId")]
    public int ProjectId { get; set; }

    [DataMember(Name = "documentId")]
    public int DocumentId { get; set; }
}
