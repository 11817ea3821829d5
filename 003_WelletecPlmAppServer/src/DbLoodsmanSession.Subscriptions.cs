/*
 * Wraps the notification procedures for the user of the session; no method takes a user id.
 * PROC_Subscribe and PROC_ClearSubscription change what a version is followed for,
 * PROC_GetSubscribes and PROC_GetSubscribedObjects read that back, and PROC_GetUserNotifies and
 * PROC_ClearNotifies read or empty the notices of one delivery type. Readers pass an IDbQuery to
 * the caller's executor; writers run ExecuteCommand.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/SubscriptionSystem (Database/subscriptions.sql): the session user's subscriptions to
   /// events of object versions and his notices.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> eventCodes: numbers separated by any other characters. The number of codes subscribed. </summary>
      public static int PROC_Subscribe(this DbSession db, int idVersion, int deliveryType, string eventCodes)
      {
         // The count comes back through an output parameter, not a row. MSSQL marks :pResult: with
         // out, while the PostgreSQL text binds it to p_inCount by name.
         const string MSSQL = "exec dbo.prSubscribe @p_inIdVersion = :version:, @p_inDeliveryType = :delivery:, @p_stEventCodes = :codes:, @p_inCount = :pResult: out";
         const string PGSQL = "exec dt_notify.prSubscribe(p_inIdVersion => :version:, p_inDeliveryType => :delivery:, p_stEventCodes => :codes:, p_inCount => :pResult:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, idVersion },
            { "delivery", DbType.Int32, deliveryType },
            { "codes", DbType.String, eventCodes },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The value is read from ExecuteCommand's result under pResult, the same key declared as
         // Output above, and converted to int; renaming either side breaks the pairing.
         return db.ExecuteCommand(nameof(PROC_Subscribe), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void PROC_ClearSubscription(this DbSession db, int idVersion)
      {
         const string MSSQL = "exec dbo.prClearSubscription @p_inIdVersion = :version:";
         const string PGSQL = "exec dt_notify.prClearSubscription(p_inIdVersion => :version:);";
         db.ExecuteCommand(nameof(PROC_ClearSubscription), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, idVersion } });
      }

      public static T PROC_GetSubscribes<T>(this DbSession db, int idVersion, bool onlyStandart, Func<IDbQuery, T> executor)
      {
         // onlyStandart goes as a Boolean under the key standart, which must match the placeholder
         // in both texts.
         const string MSSQL = "exec dbo.prGetSubscribes @p_inIdVersion = :version:, @p_biOnlyStandart = :standart:";
         const string PGSQL = "exec dt_notify.prGetSubscribes(p_inIdVersion => :version:, p_biOnlyStandart => :standart:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, idVersion },
            { "standart", DbType.Boolean, onlyStandart }
         };
         return executor(db.CreateQuery(nameof(PROC_GetSubscribes), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetSubscribedObjects<T>(this DbSession db, bool onlyStandart, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSubscribedObjects @p_biOnlyStandart = :standart:";
         const string PGSQL = "exec dt_notify.prGetSubscribedObjects(p_biOnlyStandart => :standart:, cr => :pCr:);";
         var parameters = new QueryParameters { { "standart", DbType.Boolean, onlyStandart } };
         return executor(db.CreateQuery(nameof(PROC_GetSubscribedObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> clear: the notices read are deleted. </summary>
      public static T PROC_GetUserNotifies<T>(this DbSession db, int deliveryType, bool clear, Func<IDbQuery, T> executor)
      {
         // With clear true the query both returns and deletes the read notices, so running it a
         // second time does not return the same notices.
         const string MSSQL = "exec dbo.prGetUserNotifies @p_inDeliveryType = :delivery:, @p_biClear = :clear:";
         const string PGSQL = "exec dt_notify.prGetUserNotifies(p_inDeliveryType => :delivery:, p_biClear => :clear:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "delivery", DbType.Int32, deliveryType },
            { "clear", DbType.Boolean, clear }
         };
         return executor(db.CreateQuery(nameof(PROC_GetUserNotifies), MSSQL, PGSQL, parameters));
      }

      public static void PROC_ClearNotifies(this DbSession db, int deliveryType)
      {
         // Unlike PROC_GetUserNotifies with clear, this drops the notices of a delivery type
         // without reading them.
         const string MSSQL = "exec dbo.prClearNotifies @p_inDeliveryType = :delivery:";
         const string PGSQL = "exec dt_notify.prClearNotifies(p_inDeliveryType => :delivery:);";
         db.ExecuteCommand(nameof(PROC_ClearNotifies), MSSQL, PGSQL, new QueryParameters { { "delivery", DbType.Int32, deliveryType } });
      }
   }
}
