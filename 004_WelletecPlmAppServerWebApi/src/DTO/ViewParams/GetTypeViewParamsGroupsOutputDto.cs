using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetTypeViewParamsGroups.
    /// </summary>
    public class GetTypeViewParamsGroupsOutputDto
    {
        /// <summary>
        /// Идентификатор группы.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Параметры представления доступны только администратору.
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }
    }
}
