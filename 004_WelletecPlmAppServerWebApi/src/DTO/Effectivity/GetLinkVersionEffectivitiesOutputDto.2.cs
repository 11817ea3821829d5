/*
 * Row shape for one effectivity on a link version: the effectivity id, its type id and type name,
 * and a final product id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetLinkVersionEffectivitiesOutputDto
{
    [ColumnAttribute("_EFF_ID")]
    public int EffId { get; set; }

    [ColumnAttribute("_EFF_TYPE_ID")]
    public int EffTypeId { get; set; }

    [ColumnAttribute("_EFF_TYPE_NAME")]
    public string EffTypeName { get; set; }

    [ColumnAttribute("_FINAL_PRODUCT_ID")]
    public int FinalProductId { get; set; }
}
