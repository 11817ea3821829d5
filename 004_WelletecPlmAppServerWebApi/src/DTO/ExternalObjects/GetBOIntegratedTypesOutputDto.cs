/*
 * Holds one row that describes a BO type by id and name, with two flags read from the
 * _IS_INTEGRATED and _IS_INDEPENDENT columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOIntegratedTypesOutputDto
{
    [Column("_TYPE_ID")]
    public int TypeId { get; set; }
    [Column("_TYPE_NAME")]
    public string TypeName { get; set; }
    [Column("_IS_INTEGRATED")]
    public bool IsIntegrated { get; set; }
    [Column("_IS_INDEPENDENT")]
    public bool IsIndependent { get; set; }
}
