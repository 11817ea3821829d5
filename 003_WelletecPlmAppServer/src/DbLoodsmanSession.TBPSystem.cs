/*
 * Each wrapper calls one stored procedure for typical routes and their groups, and holds one SQL
 * text per server: an exec of a dbo procedure with @-named arguments and out for results, and a
 * call into the dt_wf schema with => named arguments. The :name: placeholders in both texts are
 * bound from the same QueryParameters by key. Writers go through ExecuteCommand and, where the
 * procedure hands back an id or a right level, read the pResult output. Readers build a query with
 * CreateQuery and pass it to the caller's executor, whose result they return. No state is kept
 * between calls; the ids returned by the create and add wrappers are the values the others take as
 * idTP and idGroup.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of WorkFlow/TBPSystem: the typical routes, their groups and the rights on both. itemType: 0 a group,
   /// 1 a typical route.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The new typical route's id; null when the group is not there. </summary>
      public static int? WFV_CreateTypicalProcess(this DbSession db, string name, int rightDrv, int idGroup, int autoNamed, int enabled)
      {
         // Both texts use the same placeholder names, so each key in the parameter set serves
         // either server. On SQL Server the new id comes back through @p_inIdTP marked out; the
         // PostgreSQL call passes the same :pResult: placeholder with no marker, so its direction
         // is given only by the parameter entry below.
         const string MSSQL = "exec dbo.prCreateTypicalProcess @p_stName = :name:, @p_inRightDrv = :rightDrv:, @p_inIdGroup = :idGroup:, @p_inAutoNamed = :autoNamed:, @p_inEnabled = :enabled:, @p_inIdTP = :pResult: out";
         const string PGSQL = "exec dt_wf.prCreateTypicalProcess(p_stName => :name:, p_inRightDrv => :rightDrv:, p_inIdGroup => :idGroup:, p_inAutoNamed => :autoNamed:, p_inEnabled => :enabled:, p_inIdTP => :pResult:);";
         var parameters = new QueryParameters
         {
            { "name", DbType.String, name },
            { "rightDrv", DbType.Int32, rightDrv },
            { "idGroup", DbType.Int32, idGroup },
            { "autoNamed", DbType.Int32, autoNamed },
            { "enabled", DbType.Int32, enabled },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The output is read as int?, so a procedure that leaves it unset yields null rather than
         // 0. nameof makes the first argument equal to the method name, so renaming the method
         // renames the command as well.
         return db.ExecuteCommand(nameof(WFV_CreateTypicalProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int?>("pResult");
      }

      /// <summary> A null value keeps what is stored. </summary>
      public static void WFV_UpdateTypicalProcess(this DbSession db, int idTP, string name, int? rightDrv, int? idGroup, int? autoNamed, int? enabled)
      {
         // idTP picks the route, and each int? goes to the procedure as given; a caller changing
         // only the name passes, for example, (7, "New", null, null, null, null).
         const string MSSQL = "exec dbo.prUpdateTypicalProcess @p_inIdTP = :idTP:, @p_stName = :name:, @p_inRightDrv = :rightDrv:, @p_inIdGroup = :idGroup:, @p_inAutoNamed = :autoNamed:, @p_inEnabled = :enabled:";
         const string PGSQL = "exec dt_wf.prUpdateTypicalProcess(p_inIdTP => :idTP:, p_stName => :name:, p_inRightDrv => :rightDrv:, p_inIdGroup => :idGroup:, p_inAutoNamed => :autoNamed:, p_inEnabled => :enabled:);";
         var parameters = new QueryParameters
         {
            { "idTP", DbType.Int32, idTP },
            { "name", DbType.String, name },
            { "rightDrv", DbType.Int32, rightDrv },
            { "idGroup", DbType.Int32, idGroup },
            { "autoNamed", DbType.Int32, autoNamed },
            { "enabled", DbType.Int32, enabled }
         };
         // Nothing is read back from the command.
         db.ExecuteCommand(nameof(WFV_UpdateTypicalProcess), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The state integer is passed through with no range check in the wrapper.
      /// </summary>
      public static void WFV_ChangeStateTypicalProcess(this DbSession db, int idTP, int state)
      {
         const string MSSQL = "exec dbo.prChangeStateTypicalProcess @p_inIdTP = :idTP:, @p_inState = :state:";
         const string PGSQL = "exec dt_wf.prChangeStateTypicalProcess(p_inIdTP => :idTP:, p_inState => :state:);";
         var parameters = new QueryParameters
         {
            { "idTP", DbType.Int32, idTP },
            { "state", DbType.Int32, state }
         };
         db.ExecuteCommand(nameof(WFV_ChangeStateTypicalProcess), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Only the route id is sent; the wrapper checks nothing before the call.
      /// </summary>
      public static void WFV_DelTypicalProc(this DbSession db, int idTP)
      {
         const string MSSQL = "exec dbo.prDelTypicalProc @p_inIdTP = :idTP:";
         const string PGSQL = "exec dt_wf.prDelTypicalProc(p_inIdTP => :idTP:);";
         var parameters = new QueryParameters
         {
            { "idTP", DbType.Int32, idTP }
         };
         db.ExecuteCommand(nameof(WFV_DelTypicalProc), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The rows are typed as DtoWFV_GetInfoAboutTBP. The caller's executor decides how the query
      /// is read, for example by taking its first row, and its result T is returned unchanged.
      /// </summary>
      public static T WFV_GetInfoAboutTBP<T>(this DbSession db, int idTP, Func<IDbQuery<DtoWFV_GetInfoAboutTBP>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutTBP @p_inIdTP = :idTP:";
         // Only the PostgreSQL text carries cr => :pCr:, an argument that the parameter set below
         // does not declare and that has no counterpart in the SQL Server text.
         const string PGSQL = "exec dt_wf.prGetInfoAboutTBP(p_inIdTP => :idTP:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idTP", DbType.Int32, idTP }
         };
         return executor(db.CreateQuery<DtoWFV_GetInfoAboutTBP>(nameof(WFV_GetInfoAboutTBP), MSSQL, PGSQL, parameters));
      }

      /// <summary> The typical routes, with the session user's rights on each (_RIGHT_RUN, _RIGHT_EDITAPLY). </summary>
      public static T WFV_GetTypicalProcessList<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         // The call takes no arguments, so the list depends only on the session; an empty
         // QueryParameters is still passed because CreateQuery takes one.
         const string MSSQL = "exec dbo.prGetTypicalProcessList";
         const string PGSQL = "exec dt_wf.prGetTypicalProcessList(cr => :pCr:);";
         return executor(db.CreateQuery(nameof(WFV_GetTypicalProcessList), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> The new group's id; null when the parent group is not there. </summary>
      public static int? WFV_AddTBPGroup(this DbSession db, int idParent, string name, int rightDrv)
      {
         // As with the route create, the new id arrives in pResult: @p_inIdGroup marked out on SQL
         // Server, and p_inIdGroup on PostgreSQL.
         const string MSSQL = "exec dbo.prAddTBPGroup @p_inIdParent = :idParent:, @p_stName = :name:, @p_inRightDrv = :rightDrv:, @p_inIdGroup = :pResult: out";
         const string PGSQL = "exec dt_wf.prAddTBPGroup(p_inIdParent => :idParent:, p_stName => :name:, p_inRightDrv => :rightDrv:, p_inIdGroup => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idParent", DbType.Int32, idParent },
            { "name", DbType.String, name },
            { "rightDrv", DbType.Int32, rightDrv },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The result is read as int?, so callers must test HasValue before passing it on as an
         // idParent or idGroup.
         return db.ExecuteCommand(nameof(WFV_AddTBPGroup), MSSQL, PGSQL, parameters).GetOutputParameter<int?>("pResult");
      }

      /// <summary>
      /// Unlike WFV_UpdateTypicalProcess, name and rightDrv are not nullable here, so both are sent
      /// as given and a caller must supply the current value of any field it means to keep.
      /// </summary>
      public static void WFV_UpdateTBPGroup(this DbSession db, int idGroup, string name, int rightDrv)
      {
         const string MSSQL = "exec dbo.prUpdateTBPGroup @p_inIdGroup = :idGroup:, @p_stName = :name:, @p_inRightDrv = :rightDrv:";
         const string PGSQL = "exec dt_wf.prUpdateTBPGroup(p_inIdGroup => :idGroup:, p_stName => :name:, p_inRightDrv => :rightDrv:);";
         var parameters = new QueryParameters
         {
            { "idGroup", DbType.Int32, idGroup },
            { "name", DbType.String, name },
            { "rightDrv", DbType.Int32, rightDrv }
         };
         db.ExecuteCommand(nameof(WFV_UpdateTBPGroup), MSSQL, PGSQL, parameters);
      }

      /// <summary> The group goes with the groups below it and the typical routes in them. </summary>
      public static void WFV_DelTBPGroup(this DbSession db, int idGroup)
      {
         // Only the group id is sent; everything below the group is handled inside the procedure.
         const string MSSQL = "exec dbo.prDelTBPGroup @p_inIdGroup = :idGroup:";
         const string PGSQL = "exec dt_wf.prDelTBPGroup(p_inIdGroup => :idGroup:);";
         var parameters = new QueryParameters
         {
            { "idGroup", DbType.Int32, idGroup }
         };
         db.ExecuteCommand(nameof(WFV_DelTBPGroup), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// This has the same shape as WFV_GetInfoAboutTBP, with rows typed as
      /// DtoWFV_GetInfoAboutTBPGroup and the group id as the only argument.
      /// </summary>
      public static T WFV_GetInfoAboutTBPGroup<T>(this DbSession db, int idGroup, Func<IDbQuery<DtoWFV_GetInfoAboutTBPGroup>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutTBPGroup @p_inIdGroup = :idGroup:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutTBPGroup(p_inIdGroup => :idGroup:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idGroup", DbType.Int32, idGroup }
         };
         return executor(db.CreateQuery<DtoWFV_GetInfoAboutTBPGroup>(nameof(WFV_GetInfoAboutTBPGroup), MSSQL, PGSQL, parameters));
      }

      /// <summary> mode: 0 all; 1 the typical routes allowed for use; 2 those and the groups the session's user may use. </summary>
      public static T WFV_GetTBPGroupChildItems<T>(this DbSession db, int idGroup, int mode, Func<IDbQuery, T> executor)
      {
         // mode is passed on unchecked, so a value outside 0 to 2 reaches the procedure as it is.
         const string MSSQL = "exec dbo.prGetTBPGroupChildItems @p_inIdGroup = :idGroup:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetTBPGroupChildItems(p_inIdGroup => :idGroup:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idGroup", DbType.Int32, idGroup },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetTBPGroupChildItems), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// itemType tells the procedure whether idItem is a group id or a route id, so the same
      /// number, say 5, names two different items depending on itemType.
      /// </summary>
      public static void WFV_SetTBPItemRightDrv(this DbSession db, int idItem, int itemType, int rightDrv)
      {
         const string MSSQL = "exec dbo.prSetTBPItemRightDrv @p_inIdItem = :idItem:, @p_inItemType = :itemType:, @p_inRightDrv = :rightDrv:";
         const string PGSQL = "exec dt_wf.prSetTBPItemRightDrv(p_inIdItem => :idItem:, p_inItemType => :itemType:, p_inRightDrv => :rightDrv:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "itemType", DbType.Int32, itemType },
            { "rightDrv", DbType.Int32, rightDrv }
         };
         db.ExecuteCommand(nameof(WFV_SetTBPItemRightDrv), MSSQL, PGSQL, parameters);
      }

      /// <summary> The description of a typical route (itemType 1) or of a group (0); null is stored as ''. </summary>
      public static void WFV_UpdTBPStructItemDescription(this DbSession db, int idItem, int itemType, string description)
      {
         // itemType picks which kind of item idItem refers to, as in WFV_SetTBPItemRightDrv; the
         // description goes as DbType.String, null included.
         const string MSSQL = "exec dbo.prUpdTBPStructItemDescription @p_inIdItem = :idItem:, @p_inItemType = :itemType:, @p_stDescription = :description:";
         const string PGSQL = "exec dt_wf.prUpdTBPStructItemDescription(p_inIdItem => :idItem:, p_inItemType => :itemType:, p_stDescription => :description:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "itemType", DbType.Int32, itemType },
            { "description", DbType.String, description }
         };
         db.ExecuteCommand(nameof(WFV_UpdTBPStructItemDescription), MSSQL, PGSQL, parameters);
      }

      /// <summary> actorType: 1 a post, 2 a unit, 3 a role; accessLevel 0 takes the item's own right away. </summary>
      public static void WFV_SetTBPAccessLevel(this DbSession db, int idItem, int itemType, int idActor, int actorType, int accessLevel)
      {
         // A right is keyed by the item, its kind, the actor and the actor's kind, so idActor 5
         // with actorType 1 and idActor 5 with actorType 3 are two different actors.
         const string MSSQL = "exec dbo.prSetTBPAccessLevel @p_inIdItem = :idItem:, @p_inItemType = :itemType:, @p_inIdActor = :idActor:, @p_inActorType = :actorType:, @p_inAccessLevel = :accessLevel:";
         const string PGSQL = "exec dt_wf.prSetTBPAccessLevel(p_inIdItem => :idItem:, p_inItemType => :itemType:, p_inIdActor => :idActor:, p_inActorType => :actorType:, p_inAccessLevel => :accessLevel:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "itemType", DbType.Int32, itemType },
            { "idActor", DbType.Int32, idActor },
            { "actorType", DbType.Int32, actorType },
            { "accessLevel", DbType.Int32, accessLevel }
         };
         db.ExecuteCommand(nameof(WFV_SetTBPAccessLevel), MSSQL, PGSQL, parameters);
      }

      /// <summary> mode: 0 the posts, units and roles given rights on the item; 1 the users they reach. </summary>
      public static T WFV_GetListRightOnTBPItem<T>(this DbSession db, int idItem, int itemType, int mode, Func<IDbQuery, T> executor)
      {
         // itemType and mode are independent: itemType picks group or route, and mode picks
         // whether the rows are the actors themselves or the users they reach.
         const string MSSQL = "exec dbo.prGetListRightOnTBPItem @p_inIdItem = :idItem:, @p_inItemType = :itemType:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetListRightOnTBPItem(p_inIdItem => :idItem:, p_inItemType => :itemType:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "itemType", DbType.Int32, itemType },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetListRightOnTBPItem), MSSQL, PGSQL, parameters));
      }

      /// <summary> The level (0 none, 1 use, 2 use and edit) of the user with that actor id on the typical route. </summary>
      public static int WFV_GetActorRightOnBP(this DbSession db, int idTP, int idActor)
      {
         // The level comes back through pResult, in the same way as the ids from the create
         // wrappers.
         const string MSSQL = "exec dbo.prGetActorRightOnBP @p_inIdTP = :idTP:, @p_inIdActor = :idActor:, @p_inRight = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetActorRightOnBP(p_inIdTP => :idTP:, p_inIdActor => :idActor:, p_inRight => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idTP", DbType.Int32, idTP },
            { "idActor", DbType.Int32, idActor },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The level is read as a plain int, not int?, so callers get a value with no null case to
         // test.
         return db.ExecuteCommand(nameof(WFV_GetActorRightOnBP), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The typical routes whose stages the post executes, or a post that has the role (one of the two given). </summary>
      public static T WFV_GetTBPForActor<T>(this DbSession db, int? idPosition, int? idRole, Func<IDbQuery, T> executor)
      {
         // Both ids are int? and are sent as given. The caller sets one and leaves the other null,
         // for example (42, null) for a post or (null, 7) for a role.
         const string MSSQL = "exec dbo.prGetTBPForActor @p_inIdPosition = :idPosition:, @p_inIdRole = :idRole:";
         const string PGSQL = "exec dt_wf.prGetTBPForActor(p_inIdPosition => :idPosition:, p_inIdRole => :idRole:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idPosition", DbType.Int32, idPosition },
            { "idRole", DbType.Int32, idRole }
         };
         return executor(db.CreateQuery(nameof(WFV_GetTBPForActor), MSSQL, PGSQL, parameters));
      }
   }
}
