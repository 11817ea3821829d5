using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetTypesViewParams: параметры представления типов.
    /// </summary>
    public class GetTypesViewParamsOutputDto
    {
        /// <summary>
        /// Идентификатор параметров представления.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Параметры представления доступны пользователю.
        /// </summary>
        [Column("_USER_ACCESS")]
        public bool UserAccess { get; set; }

        /// <summary>
        /// Идентификатор типа.
        /// </summary>
        [Column("_ID_TYPE")]
        public int TypeId { get; set; }
    }
}
