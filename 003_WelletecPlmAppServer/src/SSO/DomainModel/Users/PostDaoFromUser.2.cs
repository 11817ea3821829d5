using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Должность
    /// </summary>
    public sealed class PostDaoFromUser
    {
        /// <summary>
        /// ИД
        /// </summary>
        [Column("_ID_POSITION")]
        public int Id { get; set; }

        /// <summary>
        /// Признак основной должности
        /// </summary>
        [Column("_MAIN")]
        public int IsMain { get; set; }

        /// <summary>
        /// Признак замещающей должности
        /// </summary>
        [Column("_IS_REPL_POSITION")]
        public int IsDeputyPost { get; set; }

        /// <summary>
        /// To string
        /// </summary>
        public override string ToString() => $"PostId = {Id}";
    }
}
