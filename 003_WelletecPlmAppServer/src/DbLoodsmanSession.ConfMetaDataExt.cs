/*
 * Wraps metadata-administration stored procedures as extension methods on DbSession, one method
 * per procedure, grouped into regions for role rights, markers, document codes and tools,
 * attribute overrides and sign roles. Each method builds two call texts for the same procedure: a
 * T-SQL form against the dbo schema and a PostgreSQL named-argument form against md_conf. It then
 * fills one QueryParameters whose entry names match the :name: placeholders in both texts.
 * Commands with no answer go straight to ExecuteCommand. Commands that return an int go through
 * ConfResult, which adds and reads the pResult output. Reads build an IDbQuery with CreateQuery
 * and hand it to the caller's executor. The class holds no fields, so the methods share no state
 * of their own.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// More wrappers of the administration of the metadata (ConfigServer/ConfMetaDataSystem): the rights of roles
   /// (Database/metadataconf2.sql), markers, document codes, tools, qualifications, the deletion of inherited elements,
   /// the overrides of attributes (typeoverrides.sql) and the sign roles (workflowsignroles.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> A command whose output p_result is its answer. </summary>
      private static int ConfResult(DbSession db, string name, string mssql, string pgsql, QueryParameters parameters)
      {
         // The output has to be in the collection before ExecuteCommand runs, because its value is
         // read back from it afterwards. Callers leave pResult out of their own parameters because
         // it is added here, and their texts name :pResult: (with out in the T-SQL form, as
         // p_result => in the PostgreSQL form).
         parameters.Add("pResult", ParameterDirection.Output, DbType.Int32);
         // The int that GetOutputParameter<int> reads from pResult after the command runs is the
         // answer. CONF_NewMarker, CONF_AddMarkerForElement, CONF_CreateSignRole and
         // CONF_SetSignRoleForGroup return it as is.
         return db.ExecuteCommand(name, mssql, pgsql, parameters).GetOutputParameter<int>("pResult");
      }

      #region The rights of roles

      /// <summary> canDelete null: kept (none for a new right). </summary>
      public static void CONF_SetRoleTypeStateAccess(this DbSession db, string type, string state, string role, short defLevel, short maxLevel, bool canCreate, bool? canDelete)
      {
         // The T-SQL text passes arguments by @p_ name, so their order need not follow the
         // procedure's declaration. Each :name: placeholder is filled from the QueryParameters
         // entry with the same name.
         const string MSSQL = "exec dbo.prSetRoleTypeStateAccess @p_type = :type:, @p_state = :state:, @p_role = :role:, @p_defLevel = :defLevel:, @p_maxLevel = :maxLevel:, @p_canCreate = :canCreate:, @p_canDelete = :canDelete:";
         // The PostgreSQL text binds the same seven placeholders as the T-SQL text, so one
         // QueryParameters serves both forms.
         const string PGSQL = "exec md_conf.prSetRoleTypeStateAccess(p_type => :type:, p_state => :state:, p_role => :role:, p_defLevel => :defLevel:, p_maxLevel => :maxLevel:, p_canCreate => :canCreate:, p_canDelete => :canDelete:);";
         // canDelete is a bool? sent as DbType.Boolean, and a null is handed on as it is rather
         // than turned into false here. defLevel and maxLevel are shorts sent as Int16.
         db.ExecuteCommand(nameof(CONF_SetRoleTypeStateAccess), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state },
            { "role", DbType.String, role }, { "defLevel", DbType.Int16, defLevel }, { "maxLevel", DbType.Int16, maxLevel },
            { "canCreate", DbType.Boolean, canCreate }, { "canDelete", DbType.Boolean, canDelete } });
      }

      /// <summary>
      /// Calls the delete procedure paired with CONF_SetRoleTypeStateAccess, keyed by the same
      /// type, state and role names, and reads nothing back.
      /// </summary>
      public static void CONF_DeleteRoleTypeStateAccess(this DbSession db, string type, string state, string role)
      {
         const string MSSQL = "exec dbo.prDeleteRoleTypeStateAccess @p_type = :type:, @p_state = :state:, @p_role = :role:";
         const string PGSQL = "exec md_conf.prDeleteRoleTypeStateAccess(p_type => :type:, p_state => :state:, p_role => :role:);";
         // Only the three key names are sent; the levels and the create and delete flags take no
         // part here.
         db.ExecuteCommand(nameof(CONF_DeleteRoleTypeStateAccess), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state },
            { "role", DbType.String, role } });
      }

      /// <summary> The role's rights on the type by state (_INHERITED: an ancestor's). </summary>
      public static T CONF_GetRoleTypeAccess<T>(this DbSession db, string role, string type, Func<IDbQuery, T> executor)
      {
         // The T-SQL call has no cursor argument, while the PostgreSQL call adds cr => :pCr:,
         // which is not among the QueryParameters built here. Both forms are given to CreateQuery
         // together.
         const string MSSQL = "exec dbo.prGetRoleTypeAccess @p_role = :role:, @p_type = :type:";
         const string PGSQL = "exec md_conf.prGetRoleTypeAccess(p_role => :role:, p_type => :type:, cr => :pCr:);";
         // The query is only created here. The executor receives the IDbQuery and decides how to
         // read it, and whatever the executor returns becomes this method's result of type T.
         return executor(db.CreateQuery(nameof(CONF_GetRoleTypeAccess), MSSQL, PGSQL, new QueryParameters { { "role", DbType.String, role }, { "type", DbType.String, type } }));
      }

      /// <summary> The user's rights on the type by state, the highest of his roles'. </summary>
      public static T CONF_GetUserTypeAccess<T>(this DbSession db, string user, string type, Func<IDbQuery, T> executor)
      {
         // Same shape as CONF_GetRoleTypeAccess, with a user name in place of a role name, bound
         // from the "user" entry.
         const string MSSQL = "exec dbo.prGetUserTypeAccess @p_user = :user:, @p_type = :type:";
         const string PGSQL = "exec md_conf.prGetUserTypeAccess(p_user => :user:, p_type => :type:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetUserTypeAccess), MSSQL, PGSQL, new QueryParameters { { "user", DbType.String, user }, { "type", DbType.String, type } }));
      }

      /// <summary>
      /// Reads the access list of one type in one state, both given by name. As with the other
      /// reads, the query is handed to executor and executor's value is returned.
      /// </summary>
      public static T CONF_GetTypeStateACL<T>(this DbSession db, string type, string state, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTypeStateACL @p_type = :type:, @p_state = :state:";
         const string PGSQL = "exec md_conf.prGetTypeStateACL(p_type => :type:, p_state => :state:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetTypeStateACL), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state } }));
      }

      /// <summary>
      /// Sets one role's access to one attribute of a type in a state. access is a short sent as
      /// Int16, and its codes are not checked in this method.
      /// </summary>
      public static void CONF_SetRoleTypeStateAttrAccess(this DbSession db, string type, string state, string role, string attr, short access)
      {
         const string MSSQL = "exec dbo.prSetRoleTypeStateAttrAccess @p_type = :type:, @p_state = :state:, @p_role = :role:, @p_attr = :attr:, @p_access = :access:";
         const string PGSQL = "exec md_conf.prSetRoleTypeStateAttrAccess(p_type => :type:, p_state => :state:, p_role => :role:, p_attr => :attr:, p_access => :access:);";
         db.ExecuteCommand(nameof(CONF_SetRoleTypeStateAttrAccess), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state },
            { "role", DbType.String, role }, { "attr", DbType.String, attr }, { "access", DbType.Int16, access } });
      }

      /// <summary>
      /// Calls the delete procedure matching CONF_SetRoleTypeStateAttrAccess, keyed by the same
      /// type, state, role and attribute names, without the access value.
      /// </summary>
      public static void CONF_DeleteRoleTypeStateAttrAccess(this DbSession db, string type, string state, string role, string attr)
      {
         const string MSSQL = "exec dbo.prDeleteRoleTypeStateAttrAccess @p_type = :type:, @p_state = :state:, @p_role = :role:, @p_attr = :attr:";
         const string PGSQL = "exec md_conf.prDeleteRoleTypeStateAttrAccess(p_type => :type:, p_state => :state:, p_role => :role:, p_attr => :attr:);";
         db.ExecuteCommand(nameof(CONF_DeleteRoleTypeStateAttrAccess), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state },
            { "role", DbType.String, role }, { "attr", DbType.String, attr } });
      }

      /// <summary> The state is the parent object's. </summary>
      public static void CONF_SetRoleTypeStateLinkAttrAccess(this DbSession db, string parent, string child, string link, string state, string role, string attr, short access)
      {
         // The link is identified by three names (parent type, child type and link name), which
         // are sent together with the state, role and attribute.
         const string MSSQL = "exec dbo.prSetRoleTypeStateLinkAttrAccess @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_state = :state:, @p_role = :role:, @p_attr = :attr:, @p_access = :access:";
         const string PGSQL = "exec md_conf.prSetRoleTypeStateLinkAttrAccess(p_parent => :parent:, p_child => :child:, p_link => :link:, p_state => :state:, p_role => :role:, p_attr => :attr:, p_access => :access:);";
         // Seven entries match the seven placeholders; access again goes as Int16.
         db.ExecuteCommand(nameof(CONF_SetRoleTypeStateLinkAttrAccess), MSSQL, PGSQL, new QueryParameters { { "parent", DbType.String, parent }, { "child", DbType.String, child },
            { "link", DbType.String, link }, { "state", DbType.String, state }, { "role", DbType.String, role }, { "attr", DbType.String, attr },
            { "access", DbType.Int16, access } });
      }

      /// <summary>
      /// Matches CONF_SetRoleTypeStateLinkAttrAccess key for key: the same six names, without
      /// access.
      /// </summary>
      public static void CONF_DeleteRoleTypeStateLinkAttrAccess(this DbSession db, string parent, string child, string link, string state, string role, string attr)
      {
         const string MSSQL = "exec dbo.prDeleteRoleTypeStateLinkAttrAccess @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_state = :state:, @p_role = :role:, @p_attr = :attr:";
         const string PGSQL = "exec md_conf.prDeleteRoleTypeStateLinkAttrAccess(p_parent => :parent:, p_child => :child:, p_link => :link:, p_state => :state:, p_role => :role:, p_attr => :attr:);";
         db.ExecuteCommand(nameof(CONF_DeleteRoleTypeStateLinkAttrAccess), MSSQL, PGSQL, new QueryParameters { { "parent", DbType.String, parent }, { "child", DbType.String, child },
            { "link", DbType.String, link }, { "state", DbType.String, state }, { "role", DbType.String, role }, { "attr", DbType.String, attr } });
      }

      /// <summary> The rights of roles on the type's attributes and on those of its links (DtoCED_GetRoleTypeStateRights). </summary>
      public static T CONF_GetRoleTypeStateRights<T>(this DbSession db, string type, Func<IDbQuery, T> executor)
      {
         // The type name is the only filter; the PostgreSQL form again adds the cr argument bound
         // to :pCr:.
         const string MSSQL = "exec dbo.prGetRoleTypeStateRights @p_type = :type:";
         const string PGSQL = "exec md_conf.prGetRoleTypeStateRights(p_type => :type:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetRoleTypeStateRights), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type } }));
      }

      /// <summary> allow: 1 allowed, 0 refused. </summary>
      public static void CONF_SetRightsOnStateTransition(this DbSession db, string role, int transition, int allow)
      {
         // transition is an int id, not a name, and allow is an int rather than a bool. Values
         // other than 1 and 0 are passed through unchecked.
         const string MSSQL = "exec dbo.prSetRightsOnStateTransition @p_role = :role:, @p_idTransition = :transition:, @p_allow = :allow:";
         const string PGSQL = "exec md_conf.prSetRightsOnStateTransition(p_role => :role:, p_idTransition => :transition:, p_allow => :allow:);";
         db.ExecuteCommand(nameof(CONF_SetRightsOnStateTransition), MSSQL, PGSQL, new QueryParameters { { "role", DbType.String, role }, { "transition", DbType.Int32, transition },
            { "allow", DbType.Int32, allow } });
      }

      /// <summary>
      /// Reads the transition rights of one role. It is paired with
      /// CONF_SetRightsOnStateTransition, which writes them one transition at a time.
      /// </summary>
      public static T CONF_GetRightsOnStateTransition<T>(this DbSession db, string role, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRightsOnStateTransition @p_role = :role:";
         const string PGSQL = "exec md_conf.prGetRightsOnStateTransition(p_role => :role:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetRightsOnStateTransition), MSSQL, PGSQL, new QueryParameters { { "role", DbType.String, role } }));
      }

      /// <summary> The roles allowed the transition. </summary>
      public static T CONF_GetStateTransitionRoles<T>(this DbSession db, int transition, Func<IDbQuery, T> executor)
      {
         // The lookup in the other direction from CONF_GetRightsOnStateTransition: a transition id
         // goes in and roles come out.
         const string MSSQL = "exec dbo.prGetStateTransitionRoles @p_idTransition = :transition:";
         const string PGSQL = "exec md_conf.prGetStateTransitionRoles(p_idTransition => :transition:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetStateTransitionRoles), MSSQL, PGSQL, new QueryParameters { { "transition", DbType.Int32, transition } }));
      }

      /// <summary>
      /// source and destination are int ids sent as Int32. The copying is left to the procedure in
      /// one call, and nothing is read back.
      /// </summary>
      public static void CONF_CopyRoleStateTransitionsRights(this DbSession db, int source, int destination)
      {
         const string MSSQL = "exec dbo.prCopyRoleStateTransitionsRights @p_idSource = :source:, @p_idDestination = :destination:";
         const string PGSQL = "exec md_conf.prCopyRoleStateTransitionsRights(p_idSource => :source:, p_idDestination => :destination:);";
         db.ExecuteCommand(nameof(CONF_CopyRoleStateTransitionsRights), MSSQL, PGSQL, new QueryParameters { { "source", DbType.Int32, source }, { "destination", DbType.Int32, destination } });
      }

      #endregion

      #region Markers

      /// <summary>
      /// Returns the int the procedure writes into p_result. ConfResult adds that output, so the
      /// entries listed here stop at description. type is an int code sent as Int32.
      /// </summary>
      public static int CONF_NewMarker(this DbSession db, string name, int type, string defaultValue, string list, bool onlyListItems, string alias, string description)
      {
         // The T-SQL text marks :pResult: with out and the PostgreSQL text passes it as p_result.
         // Both rely on ConfResult having added pResult before execution.
         const string MSSQL = "exec dbo.prNewMarker @p_name = :name:, @p_type = :type:, @p_default = :default:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_alias = :alias:, @p_description = :description:, @p_result = :pResult: out";
         const string PGSQL = "exec md_conf.prNewMarker(p_name => :name:, p_type => :type:, p_default => :default:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_alias => :alias:, p_description => :description:, p_result => :pResult:);";
         // defaultValue is bound to the "default" placeholder; the C# parameter cannot be named
         // default because that word is a keyword.
         return ConfResult(db, nameof(CONF_NewMarker), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name }, { "type", DbType.Int32, type },
            { "default", DbType.String, defaultValue }, { "list", DbType.String, list }, { "onlyListItems", DbType.Boolean, onlyListItems },
            { "alias", DbType.String, alias }, { "description", DbType.String, description } });
      }

      /// <summary> newName empty: the name is kept. </summary>
      public static void CONF_UpdateMarker(this DbSession db, string name, string newName, string defaultValue, string list, bool onlyListItems, string alias, string description)
      {
         // name selects the marker and newName carries any rename. Unlike CONF_NewMarker, there is
         // no type argument and no result is read.
         const string MSSQL = "exec dbo.prUpdateMarker @p_name = :name:, @p_newName = :newName:, @p_default = :default:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_alias = :alias:, @p_description = :description:";
         const string PGSQL = "exec md_conf.prUpdateMarker(p_name => :name:, p_newName => :newName:, p_default => :default:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_alias => :alias:, p_description => :description:);";
         db.ExecuteCommand(nameof(CONF_UpdateMarker), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name }, { "newName", DbType.String, newName },
            { "default", DbType.String, defaultValue }, { "list", DbType.String, list }, { "onlyListItems", DbType.Boolean, onlyListItems },
            { "alias", DbType.String, alias }, { "description", DbType.String, description } });
      }

      /// <summary>
      /// Calls the delete procedure for a marker given by name; nothing is read back.
      /// </summary>
      public static void CONF_DelMarker(this DbSession db, string name)
      {
         const string MSSQL = "exec dbo.prDelMarker @p_name = :name:";
         const string PGSQL = "exec md_conf.prDelMarker(p_name => :name:);";
         db.ExecuteCommand(nameof(CONF_DelMarker), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name } });
      }

      /// <summary>
      /// There is no filter, so the QueryParameters is empty, and only the PostgreSQL form carries
      /// the cr argument bound to :pCr:.
      /// </summary>
      public static T CONF_GetMarkers<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetMarkers";
         const string PGSQL = "exec md_conf.prGetMarkers(cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetMarkers), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> elementType: 1 attribute, 2 type, 3 link type, 4 link attribute, 5 type state, 6 type link, 7 type attribute; the row's id. </summary>
      public static int CONF_AddMarkerForElement(this DbSession db, string marker, int element, int elementType, string value, byte[] content)
      {
         // element is an id and elementType is one of the listed codes; both go as Int32, so a
         // code outside 1 to 7 is not caught here. For example, a marker on a type state uses
         // elementType 5 with that state's id.
         const string MSSQL = "exec dbo.prAddMarkerForElement @p_marker = :marker:, @p_idElement = :element:, @p_elementType = :elementType:, @p_value = :value:, @p_content = :content:, @p_result = :pResult: out";
         const string PGSQL = "exec md_conf.prAddMarkerForElement(p_marker => :marker:, p_idElement => :element:, p_elementType => :elementType:, p_value => :value:, p_content => :content:, p_result => :pResult:);";
         // content is a byte array sent as DbType.Binary alongside the text value. ConfResult then
         // adds pResult and returns its int.
         return ConfResult(db, nameof(CONF_AddMarkerForElement), MSSQL, PGSQL, new QueryParameters { { "marker", DbType.String, marker }, { "element", DbType.Int32, element },
            { "elementType", DbType.Int32, elementType }, { "value", DbType.String, value }, { "content", DbType.Binary, content } });
      }

      /// <summary> Changes the marker of an element (the id AddMarkerForElement gave) or deletes it. </summary>
      public static void CONF_UpdMarkerForElement(this DbSession db, int id, int elementType, string value, byte[] content, bool delete)
      {
         // The elementType code is sent with the id. delete routes the same call to deletion, and
         // value and content are still sent when it is true.
         const string MSSQL = "exec dbo.prUpdMarkerForElement @p_id = :id:, @p_elementType = :elementType:, @p_value = :value:, @p_content = :content:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prUpdMarkerForElement(p_id => :id:, p_elementType => :elementType:, p_value => :value:, p_content => :content:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_UpdMarkerForElement), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id }, { "elementType", DbType.Int32, elementType },
            { "value", DbType.String, value }, { "content", DbType.Binary, content }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary>
      /// Reads the elements carrying a marker, narrowed to one elementType code from the list on
      /// CONF_AddMarkerForElement.
      /// </summary>
      public static T CONF_GetMarkerElements<T>(this DbSession db, string marker, int elementType, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetMarkerElements @p_marker = :marker:, @p_elementType = :elementType:";
         const string PGSQL = "exec md_conf.prGetMarkerElements(p_marker => :marker:, p_elementType => :elementType:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetMarkerElements), MSSQL, PGSQL, new QueryParameters { { "marker", DbType.String, marker }, { "elementType", DbType.Int32, elementType } }));
      }

      /// <summary>
      /// The reverse lookup: an element id and its elementType code go in, and that element's
      /// markers come out.
      /// </summary>
      public static T CONF_GetElementMarkers<T>(this DbSession db, int element, int elementType, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetElementMarkers @p_idElement = :element:, @p_elementType = :elementType:";
         const string PGSQL = "exec md_conf.prGetElementMarkers(p_idElement => :element:, p_elementType => :elementType:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetElementMarkers), MSSQL, PGSQL, new QueryParameters { { "element", DbType.Int32, element }, { "elementType", DbType.Int32, elementType } }));
      }

      /// <summary>
      /// Reads what is stored for one marker row. Like CONF_UpdMarkerForElement, it is keyed by id
      /// and elementType code.
      /// </summary>
      public static T CONF_GetMarkerContent<T>(this DbSession db, int id, int elementType, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetMarkerContent @p_id = :id:, @p_elementType = :elementType:";
         const string PGSQL = "exec md_conf.prGetMarkerContent(p_id => :id:, p_elementType => :elementType:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetMarkerContent), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id }, { "elementType", DbType.Int32, elementType } }));
      }

      #endregion

      #region Document codes, tools, qualifications, inherited elements

      /// <summary> mode 0 adds the code, 1 changes it to newCode and newName, 2 deletes it. </summary>
      public static void CONF_SetDocCode(this DbSession db, string type, string code, string name, string newCode, string newName, int mode)
      {
         // All six arguments are sent whatever the mode, so callers still pass something (null
         // included) for newCode and newName when adding or deleting. mode goes as Int32 with no
         // range check here.
         const string MSSQL = "exec dbo.prSetDocCode @p_type = :type:, @p_code = :code:, @p_name = :name:, @p_newCode = :newCode:, @p_newName = :newName:, @p_mode = :mode:";
         const string PGSQL = "exec md_conf.prSetDocCode(p_type => :type:, p_code => :code:, p_name => :name:, p_newCode => :newCode:, p_newName => :newName:, p_mode => :mode:);";
         db.ExecuteCommand(nameof(CONF_SetDocCode), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "code", DbType.String, code },
            { "name", DbType.String, name }, { "newCode", DbType.String, newCode }, { "newName", DbType.String, newName }, { "mode", DbType.Int32, mode } });
      }

      /// <summary> The document codes of the type (DtoCVI_GetDocCodes). </summary>
      public static T CONF_GetDocCodes<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
      {
         // Takes the type's int id, whereas CONF_SetDocCode takes the type's name.
         const string MSSQL = "exec dbo.prGetDocCodes @p_idType = :typeId:";
         const string PGSQL = "exec md_conf.prGetDocCodes(p_idType => :typeId:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetDocCodes), MSSQL, PGSQL, new QueryParameters { { "typeId", DbType.Int32, typeId } }));
      }

      /// <summary> The document types the use cases serve. </summary>
      public static T CONF_GetTools<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         // There is no filter argument, and only the PostgreSQL form carries the cr argument.
         const string MSSQL = "exec dbo.prGetTools";
         const string PGSQL = "exec md_conf.prGetTools(cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetTools), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> The document types the use cases give under the type, with their extensions. </summary>
      public static T CONF_GetTypeTools<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
      {
         // Same as CONF_GetTools, but narrowed by the type's int id.
         const string MSSQL = "exec dbo.prGetTypeTools @p_idType = :typeId:";
         const string PGSQL = "exec md_conf.prGetTypeTools(p_idType => :typeId:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetTypeTools), MSSQL, PGSQL, new QueryParameters { { "typeId", DbType.Int32, typeId } }));
      }

      /// <summary> Gives the type the qualification (made by its first use) or takes it. </summary>
      public static void CONF_SetTypeQualification(this DbSession db, string type, string name, bool delete)
      {
         // The qualification is named by a string, and the same three values are sent whether
         // delete is true or false.
         const string MSSQL = "exec dbo.prSetTypeQualification @p_type = :type:, @p_name = :name:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetTypeQualification(p_type => :type:, p_name => :name:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetTypeQualification), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "name", DbType.String, name },
            { "delete", DbType.Boolean, delete } });
      }

      /// <summary> DtoCED_GetTypeQualifications. </summary>
      public static T CONF_GetTypeQualifications<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         // There is no filter argument, so the QueryParameters is empty.
         const string MSSQL = "exec dbo.prGetTypeQualifications";
         const string PGSQL = "exec md_conf.prGetTypeQualifications(cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetTypeQualifications), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> The common database property AllowDeleteInheritedElements (COMM_GetDBPropertiesEx, group 0). </summary>
      public static void CONF_AllowDeleteInheritedElements(this DbSession db, bool allow)
      {
         // A single Boolean is the only argument; no type, state or element is named.
         const string MSSQL = "exec dbo.prAllowDeleteInheritedElements @p_allow = :allow:";
         const string PGSQL = "exec md_conf.prAllowDeleteInheritedElements(p_allow => :allow:);";
         db.ExecuteCommand(nameof(CONF_AllowDeleteInheritedElements), MSSQL, PGSQL, new QueryParameters { { "allow", DbType.Boolean, allow } });
      }

      #endregion

      #region The overrides of attributes

      /// <summary> Sets the type's override of its attribute or drops it. </summary>
      public static void CONF_SetOverrideTypeAndAttribute(this DbSession db, string type, string attr, string defaultValue, string list, bool onlyListItems, string description, bool delete)
      {
         // The default, list, onlyListItems and description values are sent whether delete is true
         // or false. The arguments are those of CONF_UpdateMarker without newName and alias, with
         // type and attribute names as the key.
         const string MSSQL = "exec dbo.prSetOverrideTypeAndAttribute @p_type = :type:, @p_attr = :attr:, @p_default = :default:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_description = :description:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetOverrideTypeAndAttribute(p_type => :type:, p_attr => :attr:, p_default => :default:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_description => :description:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetOverrideTypeAndAttribute), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "attr", DbType.String, attr },
            { "default", DbType.String, defaultValue }, { "list", DbType.String, list }, { "onlyListItems", DbType.Boolean, onlyListItems },
            { "description", DbType.String, description }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary> One row: the override of the type's attribute, or the attribute's own (_ISOVERRIDE false). </summary>
      public static T CONF_GetOverrideTypeAndAttribute<T>(this DbSession db, string type, string attr, Func<IDbQuery, T> executor)
      {
         // Keyed by the type and attribute names; the PostgreSQL form adds the cr argument bound
         // to :pCr:.
         const string MSSQL = "exec dbo.prGetOverrideTypeAndAttribute @p_type = :type:, @p_attr = :attr:";
         const string PGSQL = "exec md_conf.prGetOverrideTypeAndAttribute(p_type => :type:, p_attr => :attr:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetOverrideTypeAndAttribute), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "attr", DbType.String, attr } }));
      }

      /// <summary> Sets the override of an attribute of the links between types (typeLink: md_types.type_links' id) or drops it. </summary>
      public static void CONF_SetOverrideTypesAndLinkAttrs(this DbSession db, int typeLink, string attr, string defaultValue, string list, bool onlyListItems, string description, bool delete)
      {
         // Like CONF_SetOverrideTypeAndAttribute, but keyed by the int id of the type link instead
         // of a type name.
         const string MSSQL = "exec dbo.prSetOverrideTypesAndLinkAttrs @p_idTypeLink = :typeLink:, @p_attr = :attr:, @p_default = :default:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_description = :description:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetOverrideTypesAndLinkAttrs(p_idTypeLink => :typeLink:, p_attr => :attr:, p_default => :default:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_description => :description:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetOverrideTypesAndLinkAttrs), MSSQL, PGSQL, new QueryParameters { { "typeLink", DbType.Int32, typeLink }, { "attr", DbType.String, attr },
            { "default", DbType.String, defaultValue }, { "list", DbType.String, list }, { "onlyListItems", DbType.Boolean, onlyListItems },
            { "description", DbType.String, description }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary>
      /// Reads the override for one attribute of one link between types, keyed by that link's int
      /// id and the attribute name.
      /// </summary>
      public static T CONF_GetOverrideTypeAndLinkAttr<T>(this DbSession db, int typeLink, string attr, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetOverrideTypeAndLinkAttr @p_idTypeLink = :typeLink:, @p_attr = :attr:";
         const string PGSQL = "exec md_conf.prGetOverrideTypeAndLinkAttr(p_idTypeLink => :typeLink:, p_attr => :attr:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetOverrideTypeAndLinkAttr), MSSQL, PGSQL, new QueryParameters { { "typeLink", DbType.Int32, typeLink }, { "attr", DbType.String, attr } }));
      }

      /// <summary> A measure of the attribute that the type (typeLink null) or the link between types overrides: added or dropped. </summary>
      public static void CONF_SetOverrideMeasurement(this DbSession db, string type, int? typeLink, string attr, string measure, bool isDefault, bool delete)
      {
         // Both type and typeLink are sent on every call; typeLink is an int? sent as Int32, so a
         // null is handed on as it is. isDefault is bound to the "default" placeholder.
         const string MSSQL = "exec dbo.prSetOverrideMeasurement @p_type = :type:, @p_idTypeLink = :typeLink:, @p_attr = :attr:, @p_measure = :measure:, @p_default = :default:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetOverrideMeasurement(p_type => :type:, p_idTypeLink => :typeLink:, p_attr => :attr:, p_measure => :measure:, p_default => :default:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetOverrideMeasurement), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "typeLink", DbType.Int32, typeLink },
            { "attr", DbType.String, attr }, { "measure", DbType.String, measure }, { "default", DbType.Boolean, isDefault }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary> The measures of the attribute of the type (typeLink null) or of the link: those overridden, else the attribute's own. </summary>
      public static T CONF_GetOverrideMeasurement<T>(this DbSession db, string type, int? typeLink, string attr, Func<IDbQuery, T> executor)
      {
         // Uses the same keys as CONF_SetOverrideMeasurement, without measure, default and delete.
         const string MSSQL = "exec dbo.prGetOverrideMeasurement @p_type = :type:, @p_idTypeLink = :typeLink:, @p_attr = :attr:";
         const string PGSQL = "exec md_conf.prGetOverrideMeasurement(p_type => :type:, p_idTypeLink => :typeLink:, p_attr => :attr:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetOverrideMeasurement), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type },
            { "typeLink", DbType.Int32, typeLink }, { "attr", DbType.String, attr } }));
      }

      #endregion

      #region Sign roles

      /// <summary>
      /// Returns the int the procedure writes into p_result. isSingle is an int flag sent as Int32,
      /// and icon is a byte array sent as Binary.
      /// </summary>
      public static int CONF_CreateSignRole(this DbSession db, string name, byte[] icon, int isSingle)
      {
         const string MSSQL = "exec dbo.prCreateSignRole @p_name = :name:, @p_icon = :icon:, @p_isSingle = :isSingle:, @p_result = :pResult: out";
         const string PGSQL = "exec md_conf.prCreateSignRole(p_name => :name:, p_icon => :icon:, p_isSingle => :isSingle:, p_result => :pResult:);";
         return ConfResult(db, nameof(CONF_CreateSignRole), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name }, { "icon", DbType.Binary, icon },
            { "isSingle", DbType.Int32, isSingle } });
      }

      /// <summary> Changes the sign role's name (not null), icon (setIcon) or single flag (not null), or deletes it. </summary>
      public static void CONF_UpdateSignRole(this DbSession db, int id, string name, bool setIcon, byte[] icon, int? isSingle, bool delete)
      {
         // Every argument is sent on each call, delete included. name and isSingle may be null,
         // and icon is sent even when setIcon is false.
         const string MSSQL = "exec dbo.prUpdateSignRole @p_id = :id:, @p_name = :name:, @p_setIcon = :setIcon:, @p_icon = :icon:, @p_isSingle = :isSingle:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prUpdateSignRole(p_id => :id:, p_name => :name:, p_setIcon => :setIcon:, p_icon => :icon:, p_isSingle => :isSingle:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_UpdateSignRole), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id }, { "name", DbType.String, name },
            { "setIcon", DbType.Boolean, setIcon }, { "icon", DbType.Binary, icon }, { "isSingle", DbType.Int32, isSingle }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary> Gives the role (user group) the sign role or takes it; the row's id. </summary>
      public static int CONF_SetSignRoleForGroup(this DbSession db, int group, int signRole, bool delete)
      {
         // group and signRole are int ids. The int answer comes back through ConfResult whether
         // delete is true or false.
         const string MSSQL = "exec dbo.prSetSignRoleForGroup @p_idGroup = :group:, @p_idSignRole = :signRole:, @p_delete = :delete:, @p_result = :pResult: out";
         const string PGSQL = "exec md_conf.prSetSignRoleForGroup(p_idGroup => :group:, p_idSignRole => :signRole:, p_delete => :delete:, p_result => :pResult:);";
         return ConfResult(db, nameof(CONF_SetSignRoleForGroup), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group }, { "signRole", DbType.Int32, signRole },
            { "delete", DbType.Boolean, delete } });
      }

      /// <summary>
      /// Reads the user groups that hold a sign role, given by the sign role's int id.
      /// </summary>
      public static T CONF_GetSignRoleGroups<T>(this DbSession db, int signRole, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSignRoleGroups @p_idSignRole = :signRole:";
         const string PGSQL = "exec md_conf.prGetSignRoleGroups(p_idSignRole => :signRole:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetSignRoleGroups), MSSQL, PGSQL, new QueryParameters { { "signRole", DbType.Int32, signRole } }));
      }

      /// <summary>
      /// The reverse of CONF_GetSignRoleGroups: a group id goes in, and that group's sign roles
      /// come out.
      /// </summary>
      public static T CONF_GetSignRolesForGroup<T>(this DbSession db, int group, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSignRolesForGroup @p_idGroup = :group:";
         const string PGSQL = "exec md_conf.prGetSignRolesForGroup(p_idGroup => :group:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetSignRolesForGroup), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group } }));
      }

      /// <summary> The sign role a transition requires: added or dropped. </summary>
      public static void CONF_SetObligateStateTransSignRole(this DbSession db, int transition, string signRole, bool delete)
      {
         // The transition is an int id, but the sign role is given by name here, while the group
         // methods above take the sign role's int id.
         const string MSSQL = "exec dbo.prSetObligateStateTransSignRole @p_idTransition = :transition:, @p_signRole = :signRole:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetObligateStateTransSignRole(p_idTransition => :transition:, p_signRole => :signRole:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetObligateStateTransSignRole), MSSQL, PGSQL, new QueryParameters { { "transition", DbType.Int32, transition },
            { "signRole", DbType.String, signRole }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary> The sign roles the transition (transition) or any transition of the type (type) requires. </summary>
      public static T CONF_GetObligateSignRoles<T>(this DbSession db, int? transition, int? type, Func<IDbQuery, T> executor)
      {
         // Both filters are int? sent as Int32, so either may be null; which combination the
         // procedure accepts is not checked here.
         const string MSSQL = "exec dbo.prGetObligateSignRoles @p_idTransition = :transition:, @p_idType = :type:";
         const string PGSQL = "exec md_conf.prGetObligateSignRoles(p_idTransition => :transition:, p_idType => :type:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetObligateSignRoles), MSSQL, PGSQL, new QueryParameters { { "transition", DbType.Int32, transition },
            { "type", DbType.Int32, type } }));
      }

      /// <summary> The sign role a type's state allows: added or dropped. </summary>
      public static void CONF_SetAllowedTypeStateSignRole(this DbSession db, string type, string state, string signRole, bool delete)
      {
         // Keyed by three names (type, state and sign role); delete switches between adding and
         // dropping.
         const string MSSQL = "exec dbo.prSetAllowedTypeStateSignRole @p_type = :type:, @p_state = :state:, @p_signRole = :signRole:, @p_delete = :delete:";
         const string PGSQL = "exec md_conf.prSetAllowedTypeStateSignRole(p_type => :type:, p_state => :state:, p_signRole => :signRole:, p_delete => :delete:);";
         db.ExecuteCommand(nameof(CONF_SetAllowedTypeStateSignRole), MSSQL, PGSQL, new QueryParameters { { "type", DbType.String, type }, { "state", DbType.String, state },
            { "signRole", DbType.String, signRole }, { "delete", DbType.Boolean, delete } });
      }

      /// <summary>
      /// Takes the type and state as int ids, whereas CONF_SetAllowedTypeStateSignRole takes their
      /// names.
      /// </summary>
      public static T CONF_GetAllowedTypeStateSignRolesList<T>(this DbSession db, int type, int state, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAllowedTypeStateSignRolesList @p_idType = :type:, @p_idState = :state:";
         const string PGSQL = "exec md_conf.prGetAllowedTypeStateSignRolesList(p_idType => :type:, p_idState => :state:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetAllowedTypeStateSignRolesList), MSSQL, PGSQL, new QueryParameters { { "type", DbType.Int32, type },
            { "state", DbType.Int32, state } }));
      }

      #endregion
   }
}
