/*
 * Holds one BO binding of a type: the row id, the type and the server (each by id and name), and
 * the class, attribute, state, caption, class node and type node strings. Each is read from the
 * column named in Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetTypesBOOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_ID_TYPE")]
    public int IdType { get; set; }
    [Column("_TYPE")]
    public string Type { get; set; }
    [Column("_ID_SERVER")]
    public int IdServer { get; set; }
    [Column("_SERVER")]
    public string Server { get; set; }
    [Column("_CLASS")]
    public string Class { get; set; }
    [Column("_ATTR")]
    public string Attr { get; set; }
    [Column("_STATE")]
    public string State { get; set; }
    [Column("_CAPTION")]
    public string Caption { get; set; }
    [Column("_CLASS_NODE")]
    public string ClassNode { get; set; }
    [Column("_TYPE_NODE")]
    public string TypeNode { get; set; }
}
