using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetViewParams.
    /// </summary>
    public class GetViewParamsOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Содержимое. Для PostgreSQL возвращает Base 64 представление XML.
        /// </summary>
        [Column("_BODY")]
        public string Body { get; set; }
    }
}
