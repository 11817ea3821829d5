using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.MainSystem;

/// <summary>
/// Системные настройки: значения по имени, которые сервер не разбирает.
/// </summary>
internal class SystemSettingsSystem : ServiceComponentBase, ISystemSettingsContract
{
   public SystemSettingsSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      : base(dbSessionProvider, httpContextAccessor)
   {
   }

   /// <summary>
   /// Columns _ID, _NAME, _SIZE (the value's length).
   /// </summary>
   public TableResult GetSystemSettingsList() =>
      DbLoodsmanSession.PROC_GetSystemSettingList(db, MethodResult);

   /// <summary>
   /// Null when there is no setting of that name.
   /// </summary>
   public byte[] GetSystemSettings(string stName) =>
      DbLoodsmanSession.PROC_GetSystemSetting(db, stName, Result.SingleOrDefault<DtoPROC_GetSystemSetting>)?._VALUE;

   /// <summary>
   /// A null value removes the setting.
   /// </summary>
   public void SetSystemSettings(string stName, byte[] Settings) =>
      DbLoodsmanSession.PROC_SetSystemSetting(db, stName, Settings);

   /// <inheritdoc/>
   public void SetSystemSettingName(string stOldName, string stNewName) =>
      DbLoodsmanSession.PROC_SetSystemSettingName(db, stOldName, stNewName);
}
