/*
 * Holds the current user's info row. MapEntity copies each property onto the User member sharing
 * its column name and exact type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess.DAO
{
    /// <summary>
    /// Класс описывающий свойства DAO пользователя
    /// </summary>
    public class UserDAO
    {
        /// <summary>
        /// Id alone is nullable and carries ColumnNullable instead of Column.
        /// </summary>
        [ColumnNullable("_ID")]
        public int? Id { get; set; }

        [Column("_NAME")]
        public string UserName { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_PROFILE")]
        public string Profile { get; set; }

        [Column("_ID_PROFILE")]
        public int ProfileId { get; set; }

        [Column("_USERDIR")]
        public string UserDir { get; set; }

        [Column("_FILEDIR")]
        public string FileDir { get; set; }
    }
}
