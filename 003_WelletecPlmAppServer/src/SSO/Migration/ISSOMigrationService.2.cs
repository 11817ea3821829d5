namespace Welletec.Plm.AppServer.SSO.Migration
{
    /// <summary>
    /// Контракт сервиса, предоставляющего информацию для межрелизной миграции.
    /// </summary>
    public interface ISSOMigrationService
    {
        /// <summary>
        /// Produces the migration model with its data.
        /// </summary>
        SSOMigrationModel GenerateMigration();
    }
}
