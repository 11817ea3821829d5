using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Выходной DTO GetInfoAboutUserSet(4)
    /// </summary>
    public class GetInfoAboutUserSetMode4OutputDto
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя набора
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Признак набора администратора
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        /// <summary>
        /// Доступ к набору
        /// </summary>
        [Column("_ACCESS")]
        public int Access { get; set; }
    }
}
