/*
 * Name-based version row: type, state and lock come back from _TYPE, _STATE and _LOCKED rather
 * than as ids, and access level and lock are plain ints. It carries both the _DATEMODIFITY and
 * _VERSION_DATE_MODIFITY timestamps as non-nullable DateTime values.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetVersionListOutputDto
{  
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    [Column("_TYPE")]
    public string Type { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
    [Column("_STATE")]
    public string State { get; set; }
    [Column("_REVISION")]
    public int Revision { get; set; }
    [Column("_LOCKED")]  
    public int Locked { get; set; }
    [Column("_ACCESSLEVEL")] 
    public int AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_ID_PARENTVERSION")] 
    public int IdParentVersion { get; set; }
    [Column("_OWNER")]
    public string Owner { get; set; }
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName {get; set;}
    [Column("_SOURCE")]
    public string Source { get; set; }
    /// <summary>
    /// Both dates are plain DateTime, so a date that is never assigned reads as DateTime.MinValue
    /// rather than null.
    /// </summary>
    [Column("_DATEMODIFITY")]
    public DateTime DateModifity { get; set; }
    [Column("_VERSION_DATE_MODIFITY")]
    public DateTime VersionDateModifity { get; set; }
}
