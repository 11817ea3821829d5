/*
 * Holds one row of object properties and ties each property to a column name through the Column
 * tag from the shared mapping namespace. Lock, access level and link values are plain ints here,
 * while the V3 and V4 property rows read lock and access level into enum types.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
public class GetPropObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    [Column("_TYPE")]
    public string Type { get; set; }
    [Column("_DOCUMENT")]
    public int Document { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_STATE")]
    public string State { get; set; }
    [Column("_LOCKED")]
    public int Locked { get; set; }
    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink {get; set;}

}
