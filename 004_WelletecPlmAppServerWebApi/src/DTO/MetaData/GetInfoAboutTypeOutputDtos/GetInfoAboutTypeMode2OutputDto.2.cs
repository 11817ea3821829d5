/*
 * Two-column row of a name and an int versioning value, each bound to its column by a Column
 * attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode2OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_VERSIONING")]
        public int Versioning { get; set; }
    }
}
