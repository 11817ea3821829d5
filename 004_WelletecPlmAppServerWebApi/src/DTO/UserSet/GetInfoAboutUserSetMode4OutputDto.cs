/*
 * Maps a result row onto a group's id and name, plus two integer columns, _IS_ADMIN and _ACCESS.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    public class GetInfoAboutUserSetMode4OutputDto
    {
        /// <summary>
        /// Id группы
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя группы (пользовательского набора)
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Kept as a raw int, so callers compare the number themselves.
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        [Column("_ACCESS")]
        public int Access { get; set; }
    }
}
