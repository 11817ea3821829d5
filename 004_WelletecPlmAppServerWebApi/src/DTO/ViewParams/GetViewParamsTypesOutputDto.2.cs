using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetViewParamsTypes.
    /// </summary>
    public class GetViewParamsTypesOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя типа объекта, для которого задан набор параметров представлений.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }
    }
}
