/*
 * Holds one profile row; MapEntity copies its three tagged columns onto Profile members with
 * matching names and types.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess.DAO
{
    /// <summary>
    /// Класс описывающий свойства DAO профиля
    /// </summary>
    internal class ProfileDAO
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }
    }
}
