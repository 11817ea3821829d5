/*
 * Holds one use-case condition row with an int entity code, an id, a name and a proxy name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetUseCaseConditionsOutputDto
    {
        /// <summary>
        /// EntityCode reads the column spelled _ENTY_CODE.
        /// </summary>
        [Column("_ENTY_CODE")]
        public int EntityCode { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_PROXYNAME")]
        public string ProxyName { get; set; }
    }
}
