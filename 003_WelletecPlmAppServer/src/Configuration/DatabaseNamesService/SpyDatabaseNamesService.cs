/*
 * IDatabaseNamesService whose GetAll returns a new, empty list on each call.
 */
namespace Welletec.Plm.AppServer.Configuration.DatabaseNamesService
{
    public class SpyDatabaseNamesService : IDatabaseNamesService
    {
        public List<string> GetAll()
        {
            return new List<string>();
        }
    }
}
