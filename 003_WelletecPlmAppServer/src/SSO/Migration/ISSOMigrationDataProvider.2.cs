using System.Collections.Concurrent;
using System.Xml.Serialization;
using Welletec.Plm.Common;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.DbAccess;
using System.ServiceModel;
using Welletec.Plm.Common.Service;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.AppServer.Schema;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;

namespace Welletec.Plm.AppServer.SSO.Migration
{
    /// <summary>
    /// Контракт провайдера получения данных для модели миграции.
    /// </summary>
    public interface ISSOMigrationDataProvider
    {
        /// <summary>
        /// Считывает иерархию орг. структуры из БД.
        /// </summary>
        void LoadOrgStructure();

        /// <summary>
        /// Наполняет модель миграции данными пользователей, групп и т.д.
        /// </summary>
        /// <param name="migration">Модель миграции.</param>
        void FillMigrationModel(SSOMigrationModel migration);        
    }
}
