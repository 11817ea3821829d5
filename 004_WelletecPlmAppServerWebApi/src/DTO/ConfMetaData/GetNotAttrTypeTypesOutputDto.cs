/*
 * Result row with the same columns and types as GetAttrTypeTypesOutputDto: parent and child names
 * and ids plus an Inherited int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
public class GetNotAttrTypeTypesOutputDto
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
