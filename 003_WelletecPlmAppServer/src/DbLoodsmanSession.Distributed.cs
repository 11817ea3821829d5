/*
 * Extension methods on DbSession that each run one stored procedure of the distributed-data area,
 * giving the session both a SQL Server text (dbo schema) and a PostgreSQL text (dt_distr, or
 * dt_objects for the ids table), with named parameters written as :name: in both. Reading
 * procedures are built with CreateQuery and handed to the caller's executor, which decides how the
 * typed rows are consumed and what T is. The table makers and the log writer run at once through
 * ExecuteCommand. Each table maker must run on the same session before the procedure that reads
 * that table, since the table lives only in that session.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the distributed data (MainSystem/DistributedSystem.cs and the shared-objects audit): the
   /// DS_Create* wrappers make the session's temporary table that the next procedure reads its list from.
   /// With returnErrors a procedure answers a row with a code and message for each item it could not
   /// change; without, it raises the first such error.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      public static void PROC_ReCreateTableIds(this DbSession db)
      {
         // On SQL Server the #ids table is dropped if it already exists and then created, so a
         // second call in the same session leaves an empty table instead of failing on the
         // existing name; a # table is local to its own session.
         const string MSSQL = "if object_id('tempdb..#ids') is not null drop table #ids; create table #ids (id int not null)";
         // On PostgreSQL the same reset is left to a procedure in the dt_objects schema, unlike
         // the dt_distr procedures below.
         const string PGSQL = "exec dt_objects.prReCreateTableIds();";
         db.ExecuteCommand(nameof(PROC_ReCreateTableIds), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_GetDistributedPropsForObjects<T>(this DbSession db, int lockId, Func<IDbQuery<DtoDS_GetDistributedPropsForObjects>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetDistributedPropsForObjects @p_inLockId = :lockId:";
         // The PostgreSQL call adds a cr argument bound to :pCr:, a placeholder for which these
         // wrappers add no parameter of their own; every row-returning wrapper here has it, while
         // the commands that return nothing do not.
         const string PGSQL = "exec dt_distr.prGetDistributedPropsForObjects(p_inLockId => :lockId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "lockId", DbType.Int32, lockId }
         };
         // The query is not run here: executor receives it and its result is returned unchanged,
         // so a caller may pass, for example, a function that reads all rows into a list.
         return executor(db.CreateQuery<DtoDS_GetDistributedPropsForObjects>(nameof(DS_GetDistributedPropsForObjects), MSSQL, PGSQL, parameters));
      }

      public static void DS_CreateDistrVersionsTable(this DbSession db)
      {
         // Each row pairs an object key (type name and key attribute) with the origin flag and
         // participant that DS_SetIsOriginAndParticipantForObjects applies, plus an inIndex; all
         // five columns are not null, so every row needs all of them.
         const string MSSQL = "if object_id('tempdb..#tmpDistrVersions') is not null drop table #tmpDistrVersions; create table #tmpDistrVersions (stTypeName nvarchar(255) not null, stKeyAttr nvarchar(850) not null, biIsOrigin int not null, stParticipant nvarchar(255) not null, inIndex int not null)";
         const string PGSQL = "exec dt_distr.prCreateDistrVersionsTable();";
         db.ExecuteCommand(nameof(DS_CreateDistrVersionsTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_SetIsOriginAndParticipantForObjects<T>(this DbSession db, int lockId, bool returnErrors, Func<IDbQuery<DtoDS_SetIsOriginAndParticipantForObjects>, T> executor)
      {
         // Both texts pass the same lock id and flag; the flag alone selects between the two error
         // behaviours described on the class, so the rows executor gets depend on it.
         const string MSSQL = "exec dbo.prSetIsOriginAndParticipantForObjects @p_inLockId = :lockId:, @p_biReturnErrors = :returnErrors:";
         const string PGSQL = "exec dt_distr.prSetIsOriginAndParticipantForObjects(p_inLockId => :lockId:, p_biReturnErrors => :returnErrors:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "lockId", DbType.Int32, lockId },
            { "returnErrors", DbType.Boolean, returnErrors }
         };
         return executor(db.CreateQuery<DtoDS_SetIsOriginAndParticipantForObjects>(nameof(DS_SetIsOriginAndParticipantForObjects), MSSQL, PGSQL, parameters));
      }

      public static void DS_CreateDistrGuidsTable(this DbSession db)
      {
         // stNewGUID is nullable and sized for the 36-character text form of a GUID, the form
         // Guid.ToString() gives by default; inId and inIndex must be set on every row.
         const string MSSQL = "if object_id('tempdb..#tmpDistrGuids') is not null drop table #tmpDistrGuids; create table #tmpDistrGuids (inId int not null, stNewGUID nvarchar(36) null, inIndex int not null)";
         const string PGSQL = "exec dt_distr.prCreateDistrGuidsTable();";
         db.ExecuteCommand(nameof(DS_CreateDistrGuidsTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_SetVersionGuids<T>(this DbSession db, int lockId, Func<IDbQuery<DtoDS_SetVersionGuids>, T> executor)
      {
         // Unlike the two neighbouring set procedures, this one has no returnErrors flag, so only
         // the lock id is sent.
         const string MSSQL = "exec dbo.prSetVersionGuids @p_inLockId = :lockId:";
         const string PGSQL = "exec dt_distr.prSetVersionGuids(p_inLockId => :lockId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "lockId", DbType.Int32, lockId }
         };
         return executor(db.CreateQuery<DtoDS_SetVersionGuids>(nameof(DS_SetVersionGuids), MSSQL, PGSQL, parameters));
      }

      public static void DS_CreateStubVersionsTable(this DbSession db)
      {
         // Each row names a version by inId with a biIsStub value, which is an int column rather
         // than a bit.
         const string MSSQL = "if object_id('tempdb..#tmpStubVersions') is not null drop table #tmpStubVersions; create table #tmpStubVersions (inId int not null, biIsStub int not null, inIndex int not null)";
         const string PGSQL = "exec dt_distr.prCreateStubVersionsTable();";
         db.ExecuteCommand(nameof(DS_CreateStubVersionsTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_SetStubVersions<T>(this DbSession db, int lockId, bool returnErrors, Func<IDbQuery<DtoDS_SetStubVersions>, T> executor)
      {
         const string MSSQL = "exec dbo.prSetStubVersions @p_inLockId = :lockId:, @p_biReturnErrors = :returnErrors:";
         const string PGSQL = "exec dt_distr.prSetStubVersions(p_inLockId => :lockId:, p_biReturnErrors => :returnErrors:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "lockId", DbType.Int32, lockId },
            { "returnErrors", DbType.Boolean, returnErrors }
         };
         return executor(db.CreateQuery<DtoDS_SetStubVersions>(nameof(DS_SetStubVersions), MSSQL, PGSQL, parameters));
      }

      public static T DS_GetPackageLogByPublication<T>(this DbSession db, int publicationId, Func<IDbQuery<DtoDS_GetPackageLogByPublication>, T> executor)
      {
         // This read and DS_GetPackageLogByPackage below have the same shape and differ only in
         // filtering by publication id or by package id, each sent as a single Int32.
         const string MSSQL = "exec dbo.prGetPackageLogByPublication @p_inIdPublication = :publicationId:";
         const string PGSQL = "exec dt_distr.prGetPackageLogByPublication(p_inIdPublication => :publicationId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "publicationId", DbType.Int32, publicationId }
         };
         return executor(db.CreateQuery<DtoDS_GetPackageLogByPublication>(nameof(DS_GetPackageLogByPublication), MSSQL, PGSQL, parameters));
      }

      public static T DS_GetPackageLogByPackage<T>(this DbSession db, int packageId, Func<IDbQuery<DtoDS_GetPackageLogByPackage>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetPackageLogByPackage @p_inIdPackage = :packageId:";
         const string PGSQL = "exec dt_distr.prGetPackageLogByPackage(p_inIdPackage => :packageId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "packageId", DbType.Int32, packageId }
         };
         return executor(db.CreateQuery<DtoDS_GetPackageLogByPackage>(nameof(DS_GetPackageLogByPackage), MSSQL, PGSQL, parameters));
      }

      /// <summary> A syncLogId of 0 names no synchronization log entry. </summary>
      public static void DS_SetPackageLog(this DbSession db, int status, int operation, int publicationId, int packageId, string message, string userName, int syncLogId)
      {
         // status and operation arrive as int but go as Int16 after a cast; in the default
         // unchecked context a value outside the Int16 range wraps, for example 70000 becomes
         // 4464, rather than failing here.
         const string MSSQL = "exec dbo.prSetPackageLog @p_siStatus = :status:, @p_siOperation = :operation:, @p_inIdPublication = :publicationId:, @p_inIdPackage = :packageId:, @p_stMessage = :message:, @p_stUserName = :userName:, @p_inIdSyncLog = :syncLogId:";
         const string PGSQL = "exec dt_distr.prSetPackageLog(p_siStatus => :status:, p_siOperation => :operation:, p_inIdPublication => :publicationId:, p_inIdPackage => :packageId:, p_stMessage => :message:, p_stUserName => :userName:, p_inIdSyncLog => :syncLogId:);";
         var parameters = new QueryParameters
         {
            { "status", DbType.Int16, (short)status },
            { "operation", DbType.Int16, (short)operation },
            { "publicationId", DbType.Int32, publicationId },
            { "packageId", DbType.Int32, packageId },
            { "message", DbType.String, message },
            { "userName", DbType.String, userName },
            { "syncLogId", DbType.Int32, syncLogId }
         };
         db.ExecuteCommand(nameof(DS_SetPackageLog), MSSQL, PGSQL, parameters);
      }

      public static void DS_CreateDistrPrivilegesUsersTable(this DbSession db)
      {
         // Holds user ids, one per row in inIdUser; with #distrPrivilegesRoles below it is what
         // DS_GetVersionsDistributedPrivileges works from, since that read gets no arguments.
         const string MSSQL = "if object_id('tempdb..#distrPrivilegesUsers') is not null drop table #distrPrivilegesUsers; create table #distrPrivilegesUsers (inIdUser int not null)";
         const string PGSQL = "exec dt_distr.prCreateDistrPrivilegesUsersTable();";
         db.ExecuteCommand(nameof(DS_CreateDistrPrivilegesUsersTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static void DS_CreateDistrPrivilegesRolesTable(this DbSession db)
      {
         const string MSSQL = "if object_id('tempdb..#distrPrivilegesRoles') is not null drop table #distrPrivilegesRoles; create table #distrPrivilegesRoles (inIdRole int not null)";
         const string PGSQL = "exec dt_distr.prCreateDistrPrivilegesRolesTable();";
         db.ExecuteCommand(nameof(DS_CreateDistrPrivilegesRolesTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_GetVersionsDistributedPrivileges<T>(this DbSession db, Func<IDbQuery<DtoDS_GetVersionsDistributedPrivileges>, T> executor)
      {
         // No parameters go with either text, so what the procedure reads must already be in the
         // session, such as the two privileges tables created just before.
         const string MSSQL = "exec dbo.prGetVersionsDistributedPrivileges";
         const string PGSQL = "exec dt_distr.prGetVersionsDistributedPrivileges(cr => :pCr:);";
         return executor(db.CreateQuery<DtoDS_GetVersionsDistributedPrivileges>(nameof(DS_GetVersionsDistributedPrivileges), MSSQL, PGSQL, new QueryParameters()));
      }

      public static void DS_CreateVersionFamilyListTable(this DbSession db)
      {
         // The family list keys each row by type name and key attribute only, the same pair and
         // sizes as in #tmpDistrVersions.
         const string MSSQL = "if object_id('tempdb..#tmpTypesAndProducts') is not null drop table #tmpTypesAndProducts; create table #tmpTypesAndProducts (stTypeName nvarchar(255) not null, stKeyAttr nvarchar(850) not null)";
         const string PGSQL = "exec dt_distr.prCreateVersionFamilyListTable();";
         db.ExecuteCommand(nameof(DS_CreateVersionFamilyListTable), MSSQL, PGSQL, new QueryParameters());
      }

      public static T DS_Audit_GetDistrObjectProperties<T>(this DbSession db, Func<IDbQuery<DtoDS_Audit_GetDistrObjectProperties>, T> executor)
      {
         // Like the privileges read, this audit read takes no arguments; on PostgreSQL only the cr
         // argument is passed.
         const string MSSQL = "exec dbo.prAudit_GetDistrObjectProperties";
         const string PGSQL = "exec dt_distr.prAudit_GetDistrObjectProperties(cr => :pCr:);";
         return executor(db.CreateQuery<DtoDS_Audit_GetDistrObjectProperties>(nameof(DS_Audit_GetDistrObjectProperties), MSSQL, PGSQL, new QueryParameters()));
      }
   }
}
