/*
 * One result row holding a name and an IsDefault integer flag, each bound to a result column.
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
