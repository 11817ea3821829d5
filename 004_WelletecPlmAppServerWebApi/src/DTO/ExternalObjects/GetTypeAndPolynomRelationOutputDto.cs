/*
 * Holds three flags for a type and polynom pairing, read from _IS_INTEGRATED, _IS_CLASSIFIED and
 * _IS_INDEPENDENT.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetTypeAndPolynomRelationOutputDto
{
    [Column("_IS_INTEGRATED")]
    public bool IsIntegrated { get; set; }
    [Column("_IS_CLASSIFIED")]
    public bool IsClassified { get; set; }
    [Column("_IS_INDEPENDENT")]
    public bool IsIndependent { get; set; }
}
