using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetAllViewParams.
    /// </summary>
    public class GetAllViewParamsOutputDto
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
    }
}
