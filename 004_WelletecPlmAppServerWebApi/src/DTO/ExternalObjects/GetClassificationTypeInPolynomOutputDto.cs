/*
 * Holds one type-and-polynom row: its id, the server name, and two booleans read from
 * _ON_CREATE_VERSION and _ON_CREATE_COPY.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetClassificationTypeInPolynomOutputDto
{
    [Column("_TYPE_AND_POLYNOM_ID")]
    public int TypeAndPolynomId { get; set; }
    [Column("_SERVER")]
    public string Server { get; set; }
    [Column("_ON_CREATE_VERSION")]
    public bool OnCreateVersion { get; set; }
    [Column("_ON_CREATE_COPY")]
    public bool OnCreateCopy { get; set; }
}
