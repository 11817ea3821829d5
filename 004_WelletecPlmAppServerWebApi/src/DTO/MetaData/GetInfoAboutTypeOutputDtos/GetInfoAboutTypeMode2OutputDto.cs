/*
 * One result row holding a name and its versioning value, bound to the _NAME and _VERSIONING
 * columns.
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
