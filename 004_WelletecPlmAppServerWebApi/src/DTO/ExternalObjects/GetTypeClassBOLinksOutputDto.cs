/*
 * Holds one type link of a class together with its BO link: the parent and child types by id and
 * name, the link type by id and name, the BO link id, and the link and quantity codes. Each
 * property is read from its Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetTypeClassBOLinksOutputDto
{
    [Column("_TYPES_LINK_ID")]
    public int TypesLinkId { get; set; }
    [Column("_ID_PARENT")]
    public int IdParent { get; set; }
    [Column("_PARENT_NAME")]
    public string ParentName { get; set; }
    [Column("_ID_CHILD")]
    public int IdChild { get; set; }
    [Column("_CHILD_NAME")]
    public string ChildName { get; set; }
    [Column("_LINK_TYPE_ID")]
    public int LinkTypeId { get; set; }
    [Column("_LINK_TYPE_NAME")]
    public string LinkTypeName { get; set; }
    /// <summary>
    /// IsQuantity is an int here rather than the bool used by the other link rows, so a check on it
    /// compares numbers.
    /// </summary>
    [Column("_IS_QUANTITY")]
    public int IsQuantity { get; set; }
    [Column("_BO_LINK_ID")]
    public int BoLinkId { get; set; }
    [Column("_QUANTITY_CODE")]
    public string QuantityCode { get; set; }
    [Column("_LINK_CODE")]
    public string LinkCode { get; set; }
}
