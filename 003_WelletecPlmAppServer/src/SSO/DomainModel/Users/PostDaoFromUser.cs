using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Класс, хранящий id должности пользователя 
    /// </summary>
    public sealed class PostDaoFromUser
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [Column("_ID_POSITION")]
        public int Id { get; set; }

        /// <summary>
        /// Признак того, что должность основная для пользователя.
        /// -1 - основная должность
        /// 0 - нет
        /// </summary>
        [Column("_MAIN")]
        public int IsMain { get; set; }

        /// <summary>
        /// Признак того, что должность замещающая для пользователя.
        /// -1 - замещающая
        /// 0 - основная
        /// </summary>
        [Column("_IS_REPL_POSITION")]
        public int IsDeputyPost { get; set; }

        /// <summary>
        /// Shows only the position id. IsMain and IsDeputyPost use -1 for yes and 0 for no, so test
        /// them against 0 rather than 1.
        /// </summary>
        public override string ToString() => $"PostId = {Id}";
    }
}
