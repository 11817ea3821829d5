/*
 * Contract producing an SSOMigrationModel through a parameterless GenerateMigration call.
 */
namespace Welletec.Plm.AppServer.SSO.Migration
{
    public interface ISSOMigrationService
    {
        SSOMigrationModel GenerateMigration();
    }
}
