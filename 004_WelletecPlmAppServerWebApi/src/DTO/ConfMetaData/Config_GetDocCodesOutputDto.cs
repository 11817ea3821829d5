/*
 * One doc-code row, where each property's Column attribute names its column, e.g. Code from _CODE.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class Config_GetDocCodesOutputDto
    {
        [Column("_CODE")]
        public string Code { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; }
    }
}
