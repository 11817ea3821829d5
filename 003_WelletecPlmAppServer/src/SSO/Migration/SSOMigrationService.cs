/*
 * Builds a migration by creating an empty SSOMigrationModel, then asking the data provider to load
 * the org structure and fill the model, in that order, and returning the filled model.
 */
namespace Welletec.Plm.AppServer.SSO.Migration
{
    public class SSOMigrationService : ISSOMigrationService
    {
        private readonly ISSOMigrationDataProvider _ssoDataProvider;

        public SSOMigrationService(ISSOMigrationDataProvider ssoDataProvider)
        {
            _ssoDataProvider = ssoDataProvider;
        }

        public SSOMigrationModel GenerateMigration()
        {
            var migration = new SSOMigrationModel();
            _ssoDataProvider.LoadOrgStructure();
            _ssoDataProvider.FillMigrationModel(migration);
            return migration;
        }
    }
}
