/*
 * Extension methods on DbSession wrapping stored procedures for notification settings, task
 * attributes, named view-parameter sets and their links to types, server event handlers, and
 * client event handlers. Each method pairs a SQL Server text under dbo with a PostgreSQL text
 * under a per-area schema (md_notify, md_tasks, md_viewparams, md_types or md_clientevents), plus
 * a QueryParameters set whose keys match the :name: placeholders. Readers hand a created query to
 * the caller's executor and return its result. Writers go through ExecuteCommand, and creators
 * also declare an Int32 output pResult and return it through GetOutputParameter. No fields exist,
 * so calls share no state beyond the DbSession passed in.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the configuration services: notification settings, task attributes, view parameters, event handlers and client event handlers.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// No inputs. The result is whatever the executor makes of a DtoCVI_GetNotifySettings
        /// query, and the PostgreSQL form adds the cr =&gt; :pCr: argument that the empty parameter
        /// set does not fill.
        /// </summary>
        public static T CVI_GetNotifySettings<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetNotifySettings>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetNotifySettings";
            const string PGSQL = "exec md_notify.prGetNotifySettings(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetNotifySettings>(nameof(CVI_GetNotifySettings), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Writes the four role values for one code, each bound as Int32. The parameter called
        /// executor here is a plain int that goes to :executor:, and it has nothing to do with the
        /// executor delegates the readers take.
        /// </summary>
        public static void CVI_SetNotifySettings(this DbSession db, int code, int initiator, int executor, int subscriber, int checker)
        {
            const string MSSQL = "exec dbo.prSetNotifySettings @p_code = :code:, @p_initiator = :initiator:, @p_executor = :executor:, @p_subscriber = :subscriber:, @p_checker = :checker:";
            const string PGSQL = "exec md_notify.prSetNotifySettings(p_code => :code:, p_initiator => :initiator:, p_executor => :executor:, p_subscriber => :subscriber:, p_checker => :checker:);";
            var parameters = new QueryParameters
            {
                { "code", DbType.Int32, code },
                { "initiator", DbType.Int32, initiator },
                { "executor", DbType.Int32, executor },
                { "subscriber", DbType.Int32, subscriber },
                { "checker", DbType.Int32, checker }
            };
            db.ExecuteCommand(nameof(CVI_SetNotifySettings), MSSQL, PGSQL, parameters);
        }

        public static void CVI_SetIgnoreNotifyUser(this DbSession db, int code, int userId, int initiator, int executor, int subscriber, int checker)
        {
            const string MSSQL = "exec dbo.prSetIgnoreNotifyUser @p_code = :code:, @p_userId = :userId:, @p_initiator = :initiator:, @p_executor = :executor:, @p_subscriber = :subscriber:, @p_checker = :checker:";
            const string PGSQL = "exec md_notify.prSetIgnoreNotifyUser(p_code => :code:, p_userId => :userId:, p_initiator => :initiator:, p_executor => :executor:, p_subscriber => :subscriber:, p_checker => :checker:);";
            var parameters = new QueryParameters
            {
                { "code", DbType.Int32, code },
                { "userId", DbType.Int32, userId },
                { "initiator", DbType.Int32, initiator },
                { "executor", DbType.Int32, executor },
                { "subscriber", DbType.Int32, subscriber },
                { "checker", DbType.Int32, checker }
            };
            db.ExecuteCommand(nameof(CVI_SetIgnoreNotifyUser), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same code and userId pair as CVI_SetIgnoreNotifyUser but none of the four role
        /// values, so the pair alone identifies what the procedure acts on.
        /// </summary>
        public static void CVI_DelIgnoreNotifyUser(this DbSession db, int code, int userId)
        {
            const string MSSQL = "exec dbo.prDelIgnoreNotifyUser @p_code = :code:, @p_userId = :userId:";
            const string PGSQL = "exec md_notify.prDelIgnoreNotifyUser(p_code => :code:, p_userId => :userId:);";
            var parameters = new QueryParameters
            {
                { "code", DbType.Int32, code },
                { "userId", DbType.Int32, userId }
            };
            db.ExecuteCommand(nameof(CVI_DelIgnoreNotifyUser), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Returns through an untyped IDbQuery, so the executor reads the rows without a Dto. code
        /// is the only filter and binds as Int32.
        /// </summary>
        public static T CVI_GetIgnoreNotifyUsers<T>(this DbSession db, int code, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetIgnoreNotifyUsers @p_code = :code:";
            const string PGSQL = "exec md_notify.prGetIgnoreNotifyUsers(p_code => :code:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "code", DbType.Int32, code }
            };
            return executor(db.CreateQuery(nameof(CVI_GetIgnoreNotifyUsers), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The new attribute's number comes back through the Int32 output pResult. The MSSQL text
        /// marks it with out, while the PostgreSQL call lists it like an input, so there its
        /// direction is set only by ParameterDirection.Output in the parameter set.
        /// </summary>
        public static int suNewTaskAttribute(this DbSession db, string name, int attrType, string list, bool onlyListItems)
        {
            const string MSSQL = "exec dbo.prNewTaskAttribute @p_name = :name:, @p_attrType = :attrType:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_result = :pResult: out";
            const string PGSQL = "exec md_tasks.prNewTaskAttribute(p_name => :name:, p_attrType => :attrType:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "attrType", DbType.Int32, attrType },
                { "list", DbType.String, list },
                { "onlyListItems", DbType.Boolean, onlyListItems },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The output is read straight from ExecuteCommand's return value under the same key,
            // pResult, declared above. The key must match in both places or the read fails to find
            // it.
            return db.ExecuteCommand(nameof(suNewTaskAttribute), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Sends all four fields with the id in one call, and no per-field variant exists here. A
        /// caller changing only the name must still supply the current type, list and onlyListItems
        /// values.
        /// </summary>
        public static void suUpdateTaskAttribute(this DbSession db, int id, string name, int attrType, string list, bool onlyListItems)
        {
            const string MSSQL = "exec dbo.prUpdateTaskAttribute @p_id = :id:, @p_name = :name:, @p_attrType = :attrType:, @p_list = :list:, @p_onlyListItems = :onlyListItems:";
            const string PGSQL = "exec md_tasks.prUpdateTaskAttribute(p_id => :id:, p_name => :name:, p_attrType => :attrType:, p_list => :list:, p_onlyListItems => :onlyListItems:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "attrType", DbType.Int32, attrType },
                { "list", DbType.String, list },
                { "onlyListItems", DbType.Boolean, onlyListItems }
            };
            db.ExecuteCommand(nameof(suUpdateTaskAttribute), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// usedFor is written apart from suUpdateTaskAttribute. This is the same Int32 value that
        /// suGetTaskPlanAttributes takes as its filter.
        /// </summary>
        public static void suSetTaskAttributeUsed(this DbSession db, int id, int usedFor)
        {
            const string MSSQL = "exec dbo.prSetTaskAttributeUsed @p_id = :id:, @p_usedFor = :usedFor:";
            const string PGSQL = "exec md_tasks.prSetTaskAttributeUsed(p_id => :id:, p_usedFor => :usedFor:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "usedFor", DbType.Int32, usedFor }
            };
            db.ExecuteCommand(nameof(suSetTaskAttributeUsed), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Only the id is sent. Anything that refers to the attribute is left for the procedure to
        /// handle.
        /// </summary>
        public static void suDeleteTaskAttribute(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDeleteTaskAttribute @p_id = :id:";
            const string PGSQL = "exec md_tasks.prDeleteTaskAttribute(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(suDeleteTaskAttribute), MSSQL, PGSQL, parameters);
        }

        public static T suGetTaskAttributes<T>(this DbSession db, Func<IDbQuery<DtosuGetTaskAttributes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTaskAttributes";
            const string PGSQL = "exec md_tasks.prGetTaskAttributes(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtosuGetTaskAttributes>(nameof(suGetTaskAttributes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Filters by the usedFor value that suSetTaskAttributeUsed stores, for example passing 2
        /// returns whatever rows the procedure matches to 2.
        /// </summary>
        public static T suGetTaskPlanAttributes<T>(this DbSession db, int usedFor, Func<IDbQuery<DtosuGetTaskPlanAttributes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTaskPlanAttributes @p_usedFor = :usedFor:";
            const string PGSQL = "exec md_tasks.prGetTaskPlanAttributes(p_usedFor => :usedFor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "usedFor", DbType.Int32, usedFor }
            };
            return executor(db.CreateQuery<DtosuGetTaskPlanAttributes>(nameof(suGetTaskPlanAttributes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads every stored view-parameter set with no filter. GetViewParams narrows this to one
        /// set by name.
        /// </summary>
        public static T GetAllViewParams<T>(this DbSession db, Func<IDbQuery<DtoGetAllViewParams>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllViewParams";
            const string PGSQL = "exec md_viewparams.prGetAllViewParams(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoGetAllViewParams>(nameof(GetAllViewParams), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Here and in DelViewParams, RenameViewParams and SetViewParamsBody, view-parameter sets
        /// are addressed by name rather than by number, so the name is the key a caller keeps.
        /// </summary>
        public static T GetViewParams<T>(this DbSession db, string name, Func<IDbQuery<DtoGetViewParams>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetViewParams @p_name = :name:";
            const string PGSQL = "exec md_viewparams.prGetViewParams(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            return executor(db.CreateQuery<DtoGetViewParams>(nameof(GetViewParams), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Stores body as a string under name and returns the Int32 pResult output. The other
        /// view-parameter methods shown here take the name, not this number.
        /// </summary>
        public static int NewViewParams(this DbSession db, string name, string body)
        {
            const string MSSQL = "exec dbo.prNewViewParams @p_name = :name:, @p_body = :body:, @p_result = :pResult: out";
            const string PGSQL = "exec md_viewparams.prNewViewParams(p_name => :name:, p_body => :body:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "body", DbType.String, body },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(NewViewParams), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void DelViewParams(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelViewParams @p_name = :name:";
            const string PGSQL = "exec md_viewparams.prDelViewParams(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(DelViewParams), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// name selects the set and newName replaces it. After this call, any method that used the
        /// old name must be given newName instead, including the type links made by
        /// AddTypeViewParams.
        /// </summary>
        public static void RenameViewParams(this DbSession db, string name, string newName)
        {
            const string MSSQL = "exec dbo.prRenameViewParams @p_name = :name:, @p_newName = :newName:";
            const string PGSQL = "exec md_viewparams.prRenameViewParams(p_name => :name:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(RenameViewParams), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Replaces the body only, leaving the name as the key. newBody binds as a string, the same
        /// as the body in NewViewParams.
        /// </summary>
        public static void SetViewParamsBody(this DbSession db, string name, string newBody)
        {
            const string MSSQL = "exec dbo.prSetViewParamsBody @p_name = :name:, @p_newBody = :newBody:";
            const string PGSQL = "exec md_viewparams.prSetViewParamsBody(p_name => :name:, p_newBody => :newBody:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newBody", DbType.String, newBody }
            };
            db.ExecuteCommand(nameof(SetViewParamsBody), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Looks up the sets linked to one type by its name string rather than an id.
        /// </summary>
        public static T GetTypeViewParams<T>(this DbSession db, string typeName, Func<IDbQuery<DtoGetTypeViewParams>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeViewParams @p_typeName = :typeName:";
            const string PGSQL = "exec md_viewparams.prGetTypeViewParams(p_typeName => :typeName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName }
            };
            return executor(db.CreateQuery<DtoGetTypeViewParams>(nameof(GetTypeViewParams), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// typeIds travels as a single DbType.String, so several ids must already be joined into
        /// one string in whatever layout the procedure parses. This wrapper does no joining or
        /// checking.
        /// </summary>
        public static T GetTypesViewParams<T>(this DbSession db, string typeIds, Func<IDbQuery<DtoGetTypesViewParams>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypesViewParams @p_typeIds = :typeIds:";
            const string PGSQL = "exec md_viewparams.prGetTypesViewParams(p_typeIds => :typeIds:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeIds", DbType.String, typeIds }
            };
            return executor(db.CreateQuery<DtoGetTypesViewParams>(nameof(GetTypesViewParams), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Does the reverse of GetTypeViewParams: it takes a set name and returns the types linked
        /// to it.
        /// </summary>
        public static T GetViewParamsTypes<T>(this DbSession db, string paramsName, Func<IDbQuery<DtoGetViewParamsTypes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetViewParamsTypes @p_paramsName = :paramsName:";
            const string PGSQL = "exec md_viewparams.prGetViewParamsTypes(p_paramsName => :paramsName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "paramsName", DbType.String, paramsName }
            };
            return executor(db.CreateQuery<DtoGetViewParamsTypes>(nameof(GetViewParamsTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Links a type to a set by their two names and returns the Int32 pResult output. As in
        /// NewViewParams, only the MSSQL text carries the out keyword.
        /// </summary>
        public static int AddTypeViewParams(this DbSession db, string typeName, string paramsName)
        {
            const string MSSQL = "exec dbo.prAddTypeViewParams @p_typeName = :typeName:, @p_paramsName = :paramsName:, @p_result = :pResult: out";
            const string PGSQL = "exec md_viewparams.prAddTypeViewParams(p_typeName => :typeName:, p_paramsName => :paramsName:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "paramsName", DbType.String, paramsName },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(AddTypeViewParams), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes the same typeName and paramsName pair as AddTypeViewParams, not the number that
        /// method returned.
        /// </summary>
        public static void DelTypeViewParams(this DbSession db, string typeName, string paramsName)
        {
            const string MSSQL = "exec dbo.prDelTypeViewParams @p_typeName = :typeName:, @p_paramsName = :paramsName:";
            const string PGSQL = "exec md_viewparams.prDelTypeViewParams(p_typeName => :typeName:, p_paramsName => :paramsName:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "paramsName", DbType.String, paramsName }
            };
            db.ExecuteCommand(nameof(DelTypeViewParams), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Reads groups for one type-and-set pair. SetTypeViewParamsAccess writes under the same
        /// pair with an added groupName.
        /// </summary>
        public static T GetTypeViewParamsGroups<T>(this DbSession db, string typeName, string paramsName, Func<IDbQuery<DtoGetTypeViewParamsGroups>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeViewParamsGroups @p_typeName = :typeName:, @p_paramsName = :paramsName:";
            const string PGSQL = "exec md_viewparams.prGetTypeViewParamsGroups(p_typeName => :typeName:, p_paramsName => :paramsName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "paramsName", DbType.String, paramsName }
            };
            return executor(db.CreateQuery<DtoGetTypeViewParamsGroups>(nameof(GetTypeViewParamsGroups), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// One call sets one group's isAccessible flag, bound as DbType.Boolean, for one
        /// type-and-set pair. Several groups need several calls.
        /// </summary>
        public static void SetTypeViewParamsAccess(this DbSession db, string typeName, string paramsName, string groupName, bool isAccessible)
        {
            const string MSSQL = "exec dbo.prSetTypeViewParamsAccess @p_typeName = :typeName:, @p_paramsName = :paramsName:, @p_groupName = :groupName:, @p_isAccessible = :isAccessible:";
            const string PGSQL = "exec md_viewparams.prSetTypeViewParamsAccess(p_typeName => :typeName:, p_paramsName => :paramsName:, p_groupName => :groupName:, p_isAccessible => :isAccessible:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "paramsName", DbType.String, paramsName },
                { "groupName", DbType.String, groupName },
                { "isAccessible", DbType.Boolean, isAccessible }
            };
            db.ExecuteCommand(nameof(SetTypeViewParamsAccess), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// ehId is the same key that CED_UpdateEventHandler takes first, next to eventId and
        /// handlerId. CED_DeleteHandler, by contrast, takes a handlerId, the key used by
        /// CED_UpdateHandler and CVI_GetHandlerContent.
        /// </summary>
        public static void CED_DeleteEventHandler(this DbSession db, int ehId)
        {
            const string MSSQL = "exec dbo.prDeleteEventHandler @p_ehId = :ehId:";
            const string PGSQL = "exec md_types.prDeleteEventHandler(p_ehId => :ehId:);";
            var parameters = new QueryParameters
            {
                { "ehId", DbType.Int32, ehId }
            };
            db.ExecuteCommand(nameof(CED_DeleteEventHandler), MSSQL, PGSQL, parameters);
        }

        public static void CED_DeleteHandler(this DbSession db, int handlerId)
        {
            const string MSSQL = "exec dbo.prDeleteHandler @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_types.prDeleteHandler(p_handlerId => :handlerId:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId }
            };
            db.ExecuteCommand(nameof(CED_DeleteHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// An untyped reader with no inputs, so the executor sees the rows without a Dto shape,
        /// unlike CVI_GetEventsList and CVI_GetHandlersList.
        /// </summary>
        public static T CVI_GetEventHandlersListAll<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetEventHandlersListAll";
            const string PGSQL = "exec md_types.prGetEventHandlersListAll(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery(nameof(CVI_GetEventHandlersListAll), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetEventsList<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetEventsList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetEventsList";
            const string PGSQL = "exec md_types.prGetEventsList(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetEventsList>(nameof(CVI_GetEventsList), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads one handler by its Int32 handlerId through an untyped query.
        /// </summary>
        public static T CVI_GetHandlerContent<T>(this DbSession db, int handlerId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetHandlerContent @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_types.prGetHandlerContent(p_handlerId => :handlerId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId }
            };
            return executor(db.CreateQuery(nameof(CVI_GetHandlerContent), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetHandlersList<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetHandlersList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetHandlersList";
            const string PGSQL = "exec md_types.prGetHandlersList(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetHandlersList>(nameof(CVI_GetHandlersList), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// status is an sbyte but binds as DbType.Int16, so any value in -128..127 widens without
        /// loss; for example, status 3 is sent as Int16 3. timeOut goes as a plain Int32, with no
        /// unit conversion here. The new number returns in pResult.
        /// </summary>
        public static int CED_NewEventHandler(this DbSession db, int eventId, int handlerId, int timeOut, sbyte status)
        {
            const string MSSQL = "exec dbo.prNewEventHandler @p_eventId = :eventId:, @p_handlerId = :handlerId:, @p_timeOut = :timeOut:, @p_status = :status:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prNewEventHandler(p_eventId => :eventId:, p_handlerId => :handlerId:, p_timeOut => :timeOut:, p_status => :status:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "eventId", DbType.Int32, eventId },
                { "handlerId", DbType.Int32, handlerId },
                { "timeOut", DbType.Int32, timeOut },
                { "status", DbType.Int16, status },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewEventHandler), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// lastModified binds as DbType.DateTime2 and content as DbType.Binary, so the whole byte
        /// array is sent in this one command. clsid goes as a plain string, and the Int32 pResult
        /// output is returned.
        /// </summary>
        public static int CED_NewHandler(this DbSession db, string handlerName, string fileName, DateTime lastModified, string clsid, byte[] content)
        {
            const string MSSQL = "exec dbo.prNewHandler @p_handlerName = :handlerName:, @p_fileName = :fileName:, @p_lastModified = :lastModified:, @p_clsid = :clsid:, @p_content = :content:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prNewHandler(p_handlerName => :handlerName:, p_fileName => :fileName:, p_lastModified => :lastModified:, p_clsid => :clsid:, p_content => :content:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "handlerName", DbType.String, handlerName },
                { "fileName", DbType.String, fileName },
                { "lastModified", DbType.DateTime2, lastModified },
                { "clsid", DbType.String, clsid },
                { "content", DbType.Binary, content },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewHandler), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Sends every field of the link in one call, with status widened from sbyte to Int16 as in
        /// CED_NewEventHandler.
        /// </summary>
        public static void CED_UpdateEventHandler(this DbSession db, int ehId, int eventId, int handlerId, int timeOut, sbyte status)
        {
            const string MSSQL = "exec dbo.prUpdateEventHandler @p_ehId = :ehId:, @p_eventId = :eventId:, @p_handlerId = :handlerId:, @p_timeOut = :timeOut:, @p_status = :status:";
            const string PGSQL = "exec md_types.prUpdateEventHandler(p_ehId => :ehId:, p_eventId => :eventId:, p_handlerId => :handlerId:, p_timeOut => :timeOut:, p_status => :status:);";
            var parameters = new QueryParameters
            {
                { "ehId", DbType.Int32, ehId },
                { "eventId", DbType.Int32, eventId },
                { "handlerId", DbType.Int32, handlerId },
                { "timeOut", DbType.Int32, timeOut },
                { "status", DbType.Int16, status }
            };
            db.ExecuteCommand(nameof(CED_UpdateEventHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Replaces the name, file name, timestamp, clsid and content together, so content must be
        /// resent even when unchanged. CED_UpdateHandlerName changes only the name.
        /// </summary>
        public static void CED_UpdateHandler(this DbSession db, int handlerId, string handlerName, string fileName, DateTime lastModified, string clsid, byte[] content)
        {
            const string MSSQL = "exec dbo.prUpdateHandler @p_handlerId = :handlerId:, @p_handlerName = :handlerName:, @p_fileName = :fileName:, @p_lastModified = :lastModified:, @p_clsid = :clsid:, @p_content = :content:";
            const string PGSQL = "exec md_types.prUpdateHandler(p_handlerId => :handlerId:, p_handlerName => :handlerName:, p_fileName => :fileName:, p_lastModified => :lastModified:, p_clsid => :clsid:, p_content => :content:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId },
                { "handlerName", DbType.String, handlerName },
                { "fileName", DbType.String, fileName },
                { "lastModified", DbType.DateTime2, lastModified },
                { "clsid", DbType.String, clsid },
                { "content", DbType.Binary, content }
            };
            db.ExecuteCommand(nameof(CED_UpdateHandler), MSSQL, PGSQL, parameters);
        }

        public static void CED_UpdateHandlerName(this DbSession db, int handlerId, string handlerName)
        {
            const string MSSQL = "exec dbo.prUpdateHandlerName @p_handlerId = :handlerId:, @p_handlerName = :handlerName:";
            const string PGSQL = "exec md_types.prUpdateHandlerName(p_handlerId => :handlerId:, p_handlerName => :handlerName:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId },
                { "handlerName", DbType.String, handlerName }
            };
            db.ExecuteCommand(nameof(CED_UpdateHandlerName), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// body binds as DbType.Binary, unlike the string body of NewViewParams. type binds as
        /// Int32, and the new handler's number returns in pResult.
        /// </summary>
        public static int CreateClientEventHandler(this DbSession db, string name, int type, byte[] body)
        {
            const string MSSQL = "exec dbo.prCreateClientEventHandler @p_name = :name:, @p_type = :type:, @p_body = :body:, @p_result = :pResult: out";
            const string PGSQL = "exec md_clientevents.prCreateClientEventHandler(p_name => :name:, p_type => :type:, p_body => :body:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "body", DbType.Binary, body },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CreateClientEventHandler), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Renaming and replacing the body are separate commands, so either can run without the
        /// other's data.
        /// </summary>
        public static void RenameClientEventHandler(this DbSession db, int handlerId, string newName)
        {
            const string MSSQL = "exec dbo.prRenameClientEventHandler @p_handlerId = :handlerId:, @p_newName = :newName:";
            const string PGSQL = "exec md_clientevents.prRenameClientEventHandler(p_handlerId => :handlerId:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(RenameClientEventHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Replaces the binary body for handlerId and leaves the name as it is.
        /// </summary>
        public static void UpdateClientEventHandler(this DbSession db, int handlerId, byte[] newBody)
        {
            const string MSSQL = "exec dbo.prUpdateClientEventHandler @p_handlerId = :handlerId:, @p_newBody = :newBody:";
            const string PGSQL = "exec md_clientevents.prUpdateClientEventHandler(p_handlerId => :handlerId:, p_newBody => :newBody:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId },
                { "newBody", DbType.Binary, newBody }
            };
            db.ExecuteCommand(nameof(UpdateClientEventHandler), MSSQL, PGSQL, parameters);
        }

        public static void DeleteClientEventHandler(this DbSession db, int handlerId)
        {
            const string MSSQL = "exec dbo.prDeleteClientEventHandler @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_clientevents.prDeleteClientEventHandler(p_handlerId => :handlerId:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId }
            };
            db.ExecuteCommand(nameof(DeleteClientEventHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// An untyped reader for a single handler, looked up by its Int32 handlerId.
        /// </summary>
        public static T GetClientEventHandler<T>(this DbSession db, int handlerId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetClientEventHandler @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_clientevents.prGetClientEventHandler(p_handlerId => :handlerId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId }
            };
            return executor(db.CreateQuery(nameof(GetClientEventHandler), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// includeBody is forwarded as DbType.Boolean. This wrapper does not itself add or drop any
        /// columns.
        /// </summary>
        public static T GetAllClientEventHandlers<T>(this DbSession db, bool includeBody, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllClientEventHandlers @p_includeBody = :includeBody:";
            const string PGSQL = "exec md_clientevents.prGetAllClientEventHandlers(p_includeBody => :includeBody:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "includeBody", DbType.Boolean, includeBody }
            };
            return executor(db.CreateQuery(nameof(GetAllClientEventHandlers), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A binding is keyed by three strings: typeName, eventName and slotName. handlerId is the
        /// same Int32 key that RenameClientEventHandler and DeleteClientEventHandler take.
        /// </summary>
        public static void SetTypeClientEventHandler(this DbSession db, string typeName, string eventName, string slotName, int handlerId)
        {
            const string MSSQL = "exec dbo.prSetTypeClientEventHandler @p_typeName = :typeName:, @p_eventName = :eventName:, @p_slotName = :slotName:, @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_clientevents.prSetTypeClientEventHandler(p_typeName => :typeName:, p_eventName => :eventName:, p_slotName => :slotName:, p_handlerId => :handlerId:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "eventName", DbType.String, eventName },
                { "slotName", DbType.String, slotName },
                { "handlerId", DbType.Int32, handlerId }
            };
            db.ExecuteCommand(nameof(SetTypeClientEventHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same three-string key as SetTypeClientEventHandler but no handlerId, so it
        /// addresses the slot rather than the handler.
        /// </summary>
        public static void DeleteTypeClientEventHandler(this DbSession db, string typeName, string eventName, string slotName)
        {
            const string MSSQL = "exec dbo.prDeleteTypeClientEventHandler @p_typeName = :typeName:, @p_eventName = :eventName:, @p_slotName = :slotName:";
            const string PGSQL = "exec md_clientevents.prDeleteTypeClientEventHandler(p_typeName => :typeName:, p_eventName => :eventName:, p_slotName => :slotName:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName },
                { "eventName", DbType.String, eventName },
                { "slotName", DbType.String, slotName }
            };
            db.ExecuteCommand(nameof(DeleteTypeClientEventHandler), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A reverse lookup from one handlerId to the types that use it, through an untyped query.
        /// </summary>
        public static T GetClientEventHandlerTypes<T>(this DbSession db, int handlerId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetClientEventHandlerTypes @p_handlerId = :handlerId:";
            const string PGSQL = "exec md_clientevents.prGetClientEventHandlerTypes(p_handlerId => :handlerId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "handlerId", DbType.Int32, handlerId }
            };
            return executor(db.CreateQuery(nameof(GetClientEventHandlerTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Takes a type name and returns that type's client-event rows through an untyped query.
        /// </summary>
        public static T GetTypeClientEvents<T>(this DbSession db, string typeName, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeClientEvents @p_typeName = :typeName:";
            const string PGSQL = "exec md_clientevents.prGetTypeClientEvents(p_typeName => :typeName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeName", DbType.String, typeName }
            };
            return executor(db.CreateQuery(nameof(GetTypeClientEvents), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The only typed reader among the client-event methods, since each of the others returns
        /// an untyped IDbQuery. It takes no inputs, so only the cursor argument appears in the
        /// PostgreSQL text.
        /// </summary>
        public static T GetAllTypeClientEventHandlers<T>(this DbSession db, Func<IDbQuery<DtoGetAllTypeClientEventHandlers>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllTypeClientEventHandlers";
            const string PGSQL = "exec md_clientevents.prGetAllTypeClientEventHandlers(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoGetAllTypeClientEventHandlers>(nameof(GetAllTypeClientEventHandlers), MSSQL, PGSQL, parameters));
        }
    }
}
