/*
 * Each wrapper runs one stored procedure on the sets of objects kept for the session's user, with
 * sets named by string rather than by id, and holds one text for the dbo procedures and one for
 * the dt_usersets schema. Changes go through ExecuteCommand with no result read. The list, info
 * and open wrappers build a query with CreateQuery and return what the caller's executor makes of
 * it. The short placeholder keys (set, del, id and the others) differ from the C# parameter names
 * and must match the :key: markers in both texts.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/UserSetSystem (Database/usersets.sql): the sets of objects of the session's user, their
   /// search patterns, groups and XML pattern.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Both the new set and its parent are given by name as strings, so the parent is found by
      /// its name, not by an id.
      /// </summary>
      public static void PROC_NewUserSet(this DbSession db, string userSet, string parentUserSet)
      {
         const string MSSQL = "exec dbo.prNewUserSet @p_stUserSet = :set:, @p_stParent = :parent:";
         const string PGSQL = "exec dt_usersets.prNewUserSet(p_stUserSet => :set:, p_stParent => :parent:);";
         var parameters = new QueryParameters
         {
            { "set", DbType.String, userSet },
            { "parent", DbType.String, parentUserSet }
         };
         db.ExecuteCommand(nameof(PROC_NewUserSet), MSSQL, PGSQL, parameters);
      }

      /// <summary> access null keeps the set's access. </summary>
      public static void PROC_UpUserSet(this DbSession db, string userSet, string newName, string group, int groupOperation, bool delete, int? access)
      {
         // One call covers renaming, group change and deletion: newName, group with
         // groupOperation, and the delete flag all reach the procedure together, so a caller after
         // one effect must still supply every argument.
         const string MSSQL = "exec dbo.prUpUserSet @p_stUserSet = :set:, @p_stNewName = :newName:, @p_stGroup = :group:, @p_inGroupOperation = :operation:, @p_biDel = :del:, @p_inAccess = :access:";
         const string PGSQL = "exec dt_usersets.prUpUserSet(p_stUserSet => :set:, p_stNewName => :newName:, p_stGroup => :group:, p_inGroupOperation => :operation:, p_biDel => :del:, p_inAccess => :access:);";
         var parameters = new QueryParameters
         {
            { "set", DbType.String, userSet },
            { "newName", DbType.String, newName },
            { "group", DbType.String, group },
            { "operation", DbType.Int32, groupOperation },
            { "del", DbType.Boolean, delete },
            { "access", DbType.Int32, access }
         };
         db.ExecuteCommand(nameof(PROC_UpUserSet), MSSQL, PGSQL, parameters);
      }

      public static void PROC_UpFindPattern(this DbSession db, string name, string userSet, string typePattern, string productPattern,
         string versionPattern, string statePattern, string attrPattern, string projectPattern, int idPattern, bool active, bool delete)
      {
         // The pattern carries both a name with its set and idPattern. The six pattern strings
         // give the criteria for type, product, version, state, attribute and project, and active
         // and delete go as booleans.
         const string MSSQL = "exec dbo.prUpFindPattern @p_stName = :name:, @p_stUserSet = :set:, @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_stState = :state:, @p_stAttr = :attr:, @p_stProject = :project:, @p_inIdPattern = :id:, @p_biActive = :active:, @p_biDel = :del:";
         const string PGSQL = "exec dt_usersets.prUpFindPattern(p_stName => :name:, p_stUserSet => :set:, p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_stState => :state:, p_stAttr => :attr:, p_stProject => :project:, p_inIdPattern => :id:, p_biActive => :active:, p_biDel => :del:);";
         var parameters = new QueryParameters
         {
            { "name", DbType.String, name },
            { "set", DbType.String, userSet },
            { "type", DbType.String, typePattern },
            { "product", DbType.String, productPattern },
            { "version", DbType.String, versionPattern },
            { "state", DbType.String, statePattern },
            { "attr", DbType.String, attrPattern },
            { "project", DbType.String, projectPattern },
            { "id", DbType.Int32, idPattern },
            { "active", DbType.Boolean, active },
            { "del", DbType.Boolean, delete }
         };
         db.ExecuteCommand(nameof(PROC_UpFindPattern), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The XML pattern is passed as a plain string; the wrapper neither parses nor checks it.
      /// </summary>
      public static void PROC_SetUserSetPattern(this DbSession db, string userSet, string xmlPattern)
      {
         const string MSSQL = "exec dbo.prSetUserSetPattern @p_stUserSet = :set:, @p_stPattern = :pattern:";
         const string PGSQL = "exec dt_usersets.prSetUserSetPattern(p_stUserSet => :set:, p_stPattern => :pattern:);";
         var parameters = new QueryParameters
         {
            { "set", DbType.String, userSet },
            { "pattern", DbType.String, xmlPattern }
         };
         db.ExecuteCommand(nameof(PROC_SetUserSetPattern), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The call takes no arguments, so the list depends only on the session.
      /// </summary>
      public static T PROC_GetUserSetList<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetUserSetList";
         const string PGSQL = "exec dt_usersets.prGetUserSetList(cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetUserSetList), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> mode 3: the search patterns, 4: the sets included as groups, 6: the XML pattern. </summary>
      public static T PROC_GetInfoAboutUserSet<T>(this DbSession db, string userSet, int mode, Func<IDbQuery, T> executor)
      {
         // mode is sent unchecked, and what the rows hold depends on it, so the executor must read
         // the shape that matches the mode it asked for.
         const string MSSQL = "exec dbo.prGetInfoAboutUserSet @p_stUserSet = :set:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_usersets.prGetInfoAboutUserSet(p_stUserSet => :set:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "set", DbType.String, userSet },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(PROC_GetInfoAboutUserSet), MSSQL, PGSQL, parameters));
      }

      public static T PROC_OpenUserSet<T>(this DbSession db, string userSet, Func<IDbQuery, T> executor)
      {
         // As with the other readers, only the PostgreSQL text adds cr => :pCr:, and the one-entry
         // parameter set is written inline.
         const string MSSQL = "exec dbo.prOpenUserSet @p_stUserSet = :set:";
         const string PGSQL = "exec dt_usersets.prOpenUserSet(p_stUserSet => :set:, cr => :pCr:);";
         var parameters = new QueryParameters { { "set", DbType.String, userSet } };
         return executor(db.CreateQuery(nameof(PROC_OpenUserSet), MSSQL, PGSQL, parameters));
      }
   }
}
