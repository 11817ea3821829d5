using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// One pair of variant id and version id.
    /// </summary>
    public class GetObjectsForVariantsOutputDto
    {
        /// <summary>
        /// ИД варианта 
        /// </summary>
        [Column("_ID_VARIANT")]
        public int VariantId { get; set; }

        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
    }
}
