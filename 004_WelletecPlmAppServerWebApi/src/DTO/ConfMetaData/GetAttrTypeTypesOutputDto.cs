/*
 * One parent and child row holding the names and ids of both sides plus an Inherited int, each
 * property tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
public class GetAttrTypeTypesOutputDto
{
    [Column("_PARENT")]
    public string Parent { get; set; }

    [Column("_ID_PARENT")]
    public int ParentId { get; set; }

    [Column("_CHILD")]
    public string Child { get; set; }

    [Column("_ID_CHILD")]
    public int ChildId { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }
}
