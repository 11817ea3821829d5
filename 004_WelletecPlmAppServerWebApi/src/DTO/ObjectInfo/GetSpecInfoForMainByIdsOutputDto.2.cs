using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Модель данных для информации о спецификации для главных объектов по идентификаторам
    /// </summary>
    public class GetSpecInfoForMainByIdsOutputDto
    {
        /// <summary>
        /// Ид версии
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Строка состава
        /// </summary>
        [Column("_SPEC_INFO")]
        [JsonIgnore]
        public byte[] SpecInfoBytes { get; set; }

        /// <summary>
        /// Строка состава
        /// </summary>
        public string SpecInfo { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [Column("_ERR_CODE")]
        public int ErrorCode { get; set; }
    }
}
