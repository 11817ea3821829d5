/*
 * Result row pairing a type name with a group name, read from _TYPE and _GROUP.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetAllCardGroupTypesOutputDto
{
    [Column("_TYPE")]
    public string Type { get; set; }
    
    [Column("_GROUP")]
    public string Group { get; set; }
}
