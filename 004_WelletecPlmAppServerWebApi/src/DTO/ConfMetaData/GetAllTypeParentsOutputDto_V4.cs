/*
 * Same columns as GetAllTypeParentsOutputDto under longer property names, such as ParentTypeName
 * for _PARENT, plus structural and ordered flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllTypeParentsOutputDto_V4
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_PARENT")]
    public int ParentTypeId { get; set; }

    [Column("_PARENT")]
    public string ParentTypeName { get; set; }

    [Column("_ID_CHILD")]
    public int ChildTypeId { get; set; }

    [Column("_CHILD")]
    public string ChildTypeName { get; set; }

    [Column("_ID_LINK")]
    public int LinkTypeId { get; set; }

    [Column("_LINK")]
    public string LinkTypeName { get; set; }

    [Column("_IS_QUANTITY")]
    public short IsQuantity { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    /// <summary>
    /// These two flags are bools here, though GetAllTypeLinksOutputDto_V4 reads the same
    /// _IS_STRUCTURAL and _IS_ORDERED columns into shorts.
    /// </summary>
    [Column("_IS_STRUCTURAL")]
    public bool IsStructural { get; set; }

    [Column("_IS_ORDERED")]
    public bool IsOrdered { get; set; }
}
