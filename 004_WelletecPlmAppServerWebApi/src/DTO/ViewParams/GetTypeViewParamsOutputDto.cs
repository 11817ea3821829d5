using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetTypeViewParams.
    /// </summary>
    public class GetTypeViewParamsOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Параметры представления доступны для использования.
        /// </summary>
        [Column("_USER_ACCESS")]
        public int UserAccess { get; set; }
    }
}
