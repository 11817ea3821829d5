/*
 * Output row with Type and Group strings, each tagged with a column name, _TYPE or _GROUP.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card
{
    public class GetAllCardGroupTypesOutputDto
    {
        [Column("_TYPE")]
        public string Type { get; set; } = null!;

        [Column("_GROUP")]
        public string Group { get; set; } = null!;
    }
}
