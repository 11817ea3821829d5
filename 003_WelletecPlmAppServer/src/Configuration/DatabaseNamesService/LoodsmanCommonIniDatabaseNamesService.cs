/*
 * Supplies the database names listed in a LoodsmanCommonConfiguration by projecting each entry of
 * GetDbList to its DatabaseName.
 */
using AppServer.Configuration;

namespace Welletec.Plm.AppServer.Configuration.DatabaseNamesService
{
    public class LoodsmanCommonIniDatabaseNamesService : IDatabaseNamesService
    {
        private readonly LoodsmanCommonConfiguration _loodsmanCommonIni;

        public LoodsmanCommonIniDatabaseNamesService(LoodsmanCommonConfiguration loodsmanCommonIni)
        {
            // Rejects a null configuration in the constructor, so GetAll can use the field without
            // checking it.
            _loodsmanCommonIni = loodsmanCommonIni ?? throw new ArgumentNullException(nameof(loodsmanCommonIni));
        }

        public List<string> GetAll()
        {
            return _loodsmanCommonIni.GetDbList()
                .Select(x => x.DatabaseName)
                .ToList();
        }
    }
}
