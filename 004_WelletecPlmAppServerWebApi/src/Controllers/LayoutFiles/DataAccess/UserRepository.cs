/*
 * Reads the current user's info from the metadata contract and maps it into a User through the
 * shared reflection mapper.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;
using Welletec.Plm.AppServer.WebApi.Extensions;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess
{
    public class UserRepository : BaseRepository
    {
        private readonly IMetaDataContract _metaDataSystem;

        public UserRepository(IMetaDataContract metaDataSystem)
        {
            _metaDataSystem = metaDataSystem;
        }

        /// <summary>
        /// Получить текущего пользователя системы
        /// </summary>
        /// <returns>Пользователь</returns>
        public User GetCurrentUser()
        {
            // FirstOrDefault gives null for an empty result, and MapEntity then returns null; any
            // further rows are ignored.
            return MapEntity<User>(_metaDataSystem.GetUserInfo().ReadToEnumerable<DAO.UserDAO>().FirstOrDefault());
        }
    }
}
