/*
 * Describes one tree node by display names: type, state and link type are strings, unlike the
 * id-based GetTree2OutputDto. Lock, access level, link and label values stay plain ints;
 * GetTreeOutputDto_V4 has the enum-typed form.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
public class GetTreeOutputDto
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }         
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
    [Column("_LINKTYPE")]
    public string LinkType { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink { get; set; }
    [Column("_LOCKED")]
    public int Locked { get; set; }
    [Column("_ACCESSLEVEL")]
    public int AccesLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
}
