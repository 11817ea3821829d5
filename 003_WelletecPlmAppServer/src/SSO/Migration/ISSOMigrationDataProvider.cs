/*
 * Contract that loads organisational structure data and fills an SSOMigrationModel.
 */
namespace Welletec.Plm.AppServer.SSO.Migration
{
    public interface ISSOMigrationDataProvider
    {
        void LoadOrgStructure();
        void FillMigrationModel(SSOMigrationModel migration);
    }
}
