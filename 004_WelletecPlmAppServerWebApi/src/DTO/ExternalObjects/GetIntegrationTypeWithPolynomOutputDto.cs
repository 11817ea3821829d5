/*
 * Holds one type-and-polynom row with the server name, an association type carried as
 * AssociationTypeWithPolynomEnum, and a boolean read from _ALLOW_NON_BO_OBJECTS.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetIntegrationTypeWithPolynomOutputDto
{
    [Column("_TYPE_AND_POLYNOM_ID")]
    public int TypeAndPolynomId { get; set; }
    [Column("_SERVER")]
    public string Server { get; set; }
    [Column("_ASSOCIATION_TYPE")]
    public AssociationTypeWithPolynomEnum AssociationType { get; set; }
    [Column("_ALLOW_NON_BO_OBJECTS")]
    public bool AllowNonBoObjects { get; set; }
}
