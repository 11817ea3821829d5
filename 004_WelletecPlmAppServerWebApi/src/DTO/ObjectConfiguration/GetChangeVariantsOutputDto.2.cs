using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// One change variant. IsBasic is an int read from _BASIC, while
    /// GetObjectsForChangeGroupOutputDto reads the same column name into a bool.
    /// </summary>
    public class GetChangeVariantsOutputDto
    {
        /// <summary>
        /// ИД варианта изменений
        /// </summary>
        [Column("_ID_VARIANT")]
        public int VariantId { get; set; }

        /// <summary>
        /// Название варианта изменений
        /// </summary>
        [Column("_VARIANT_NAME")]
        public string VariantName { get; set; }

        /// <summary>
        /// Основной вариант
        /// </summary>
        [Column("_BASIC")]
        public int IsBasic { get; set; }
    }
}
