/*
 * Carries one variant ID, filled from the _ID_VARIANT result column its Column attribute names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    public class GetObjectConfigOutputDto
    {
        /// <summary>
        /// ИД варианта
        /// </summary>
        [Column("_ID_VARIANT")]
        public int VariantId { get; set; }
    }
}
