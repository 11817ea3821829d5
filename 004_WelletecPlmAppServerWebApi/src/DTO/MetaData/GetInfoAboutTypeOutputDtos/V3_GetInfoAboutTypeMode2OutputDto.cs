/*
 * One result row holding a name and its versioning integer, bound to _NAME and _VERSIONING.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class V3_GetInfoAboutTypeMode2OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_VERSIONING")]
        public int Versioning { get; set; }

    }
    
}
