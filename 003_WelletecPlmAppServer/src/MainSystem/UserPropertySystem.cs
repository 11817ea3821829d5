using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.MainSystem;

/// <summary>
/// Свойства пользователя: значения вошедшего пользователя по имени.
/// </summary>
internal class UserPropertySystem : ServiceComponentBase, IUserPropertyContract
{
   public UserPropertySystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      : base(dbSessionProvider, httpContextAccessor)
   {
   }

   /// <inheritdoc/>
   public void SetUserProperty(string AttrName, byte[] PropertyValue) =>
      DbLoodsmanSession.PROC_SetUserProperty(db, AttrName, PropertyValue);

   /// <summary>
   /// Null when the user has no property of that name.
   /// </summary>
   public byte[] GetUserProperty(string name) =>
      DbLoodsmanSession.PROC_GetUserProperty(db, name, Result.SingleOrDefault<DtoPROC_GetUserProperty>)?._VALUE;

   /// <inheritdoc/>
   public void DelUserProperty(string AttrName) =>
      DbLoodsmanSession.PROC_DelUserProperty(db, AttrName);
}
