/*
 * Two-column row of a name and an int default flag, each bound to its column by a Column
 * attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode3OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ISDEFAULT")]
        public int IsDefault { get; set; }
    }
}
