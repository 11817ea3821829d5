/*
 * Wraps the stored procedures that create, change, delete and list the metadata: types and their
 * hierarchy, states and transitions, attributes, link types, and the links allowed between types.
 * Each method holds two texts of one call, a T-SQL one in the dbo schema and a PostgreSQL one in
 * md_conf. It binds its arguments by name through a QueryParameters set and passes the texts and
 * the set to the DbSession it extends. Commands go through ExecuteCommand, and those that create a
 * row read back an Int32 output named pResult. Readers go through CreateQuery and pass the query
 * to an executor that the caller supplies. No state is kept between calls.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the administration of the metadata (ConfigServer/ConfMetaDataSystem, Database/metadataconf.sql):
    /// types, states, attributes, link types, the attributes and states of types and the links between types.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// A new type under parent (none when empty) with state as its initial state; its id.
        /// </summary>
        public static int CONF_NewType(this DbSession db, string name, string keyAttr, bool isAbstract, bool noVersions, bool document, bool canBeProject, byte[] icon, string parent, string state, int? viewerId, string alias, string description)
        {
            // The T-SQL text names each procedure argument as @p_x and takes the new id back
            // through @p_result marked out. Every :name: placeholder must match a key in the
            // QueryParameters below. The key need not equal the procedure argument: :isAbstract:
            // feeds @p_abstract.
            const string MSSQL = "exec dbo.prNewType @p_name = :name:, @p_keyAttr = :keyAttr:, @p_abstract = :isAbstract:, @p_noVersions = :noVersions:, @p_document = :document:, @p_canBeProject = :canBeProject:, @p_icon = :icon:, @p_parent = :parent:, @p_state = :state:, @p_viewerId = :viewerId:, @p_alias = :alias:, @p_description = :description:, @p_result = :pResult: out";
            // The same procedure in md_conf is called with name => value notation and no out
            // marker. Both texts must use the same placeholders, because either one is bound from
            // the one parameter set built below.
            const string PGSQL = "exec md_conf.prNewType(p_name => :name:, p_keyAttr => :keyAttr:, p_abstract => :isAbstract:, p_noVersions => :noVersions:, p_document => :document:, p_canBeProject => :canBeProject:, p_icon => :icon:, p_parent => :parent:, p_state => :state:, p_viewerId => :viewerId:, p_alias => :alias:, p_description => :description:, p_result => :pResult:);";
            // Each entry pairs a placeholder key with a DbType and a value. viewerId is an int?,
            // so a type can be created with no viewer id, while the four bool flags always carry a
            // value. The last entry has Output direction and no value; it is the slot the
            // procedure fills.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "keyAttr", DbType.String, keyAttr },
                { "isAbstract", DbType.Boolean, isAbstract },
                { "noVersions", DbType.Boolean, noVersions },
                { "document", DbType.Boolean, document },
                { "canBeProject", DbType.Boolean, canBeProject },
                { "icon", DbType.Binary, icon },
                { "parent", DbType.String, parent },
                { "state", DbType.String, state },
                { "viewerId", DbType.Int32, viewerId },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // ExecuteCommand gets nameof(CONF_NewType) as its label, which stays right if the
            // method is renamed. GetOutputParameter<int> reads the pResult slot from its result,
            // so the string here, the dictionary key and the :pResult: placeholder must all stay
            // the same.
            return db.ExecuteCommand(nameof(CONF_NewType), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// A type's properties; viewerId, alias and description null are kept, the icon only with updateIcon.
        /// </summary>
        public static void CONF_UpdateType(this DbSession db, string name, string newName, string keyAttr, bool isAbstract, bool noVersions, bool canBeProject, byte[] icon, string state, bool updateIcon, int? viewerId, string alias, string description)
        {
            // Unlike CONF_NewType, this call has no document or parent argument, so this wrapper
            // cannot change whether a type is a document type or where it sits. The hierarchy is
            // changed through CONF_AddTypeHierarchy and CONF_DelTypeHierarchy.
            const string MSSQL = "exec dbo.prUpdateType @p_name = :name:, @p_newName = :newName:, @p_keyAttr = :keyAttr:, @p_abstract = :isAbstract:, @p_noVersions = :noVersions:, @p_canBeProject = :canBeProject:, @p_icon = :icon:, @p_state = :state:, @p_updateIcon = :updateIcon:, @p_viewerId = :viewerId:, @p_alias = :alias:, @p_description = :description:";
            const string PGSQL = "exec md_conf.prUpdateType(p_name => :name:, p_newName => :newName:, p_keyAttr => :keyAttr:, p_abstract => :isAbstract:, p_noVersions => :noVersions:, p_canBeProject => :canBeProject:, p_icon => :icon:, p_state => :state:, p_updateIcon => :updateIcon:, p_viewerId => :viewerId:, p_alias => :alias:, p_description => :description:);";
            // name selects the stored type and newName is sent beside it. icon is bound on every
            // call, null or not, and updateIcon travels as a separate Boolean that the procedure
            // receives with it.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "keyAttr", DbType.String, keyAttr },
                { "isAbstract", DbType.Boolean, isAbstract },
                { "noVersions", DbType.Boolean, noVersions },
                { "canBeProject", DbType.Boolean, canBeProject },
                { "icon", DbType.Binary, icon },
                { "state", DbType.String, state },
                { "updateIcon", DbType.Boolean, updateIcon },
                { "viewerId", DbType.Int32, viewerId },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description }
            };
            // No output slot is declared, so the result of ExecuteCommand is dropped and the
            // caller learns nothing back. Nothing here checks an outcome.
            db.ExecuteCommand(nameof(CONF_UpdateType), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A type no object has.
        /// </summary>
        public static void CONF_DelType(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelType @p_name = :name:";
            const string PGSQL = "exec md_conf.prDelType(p_name => :name:);";
            // A one-entry set. Nothing in this wrapper checks name for null or empty before the
            // call.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // The summary's precondition, that no object has the type, is not tested in this
            // wrapper. Whatever prDelType does with a type still in use is what the caller gets
            // through ExecuteCommand.
            db.ExecuteCommand(nameof(CONF_DelType), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Puts child under parent; the child's id.
        /// </summary>
        public static int CONF_AddTypeHierarchy(this DbSession db, string parent, string child)
        {
            // Both sides of the hierarchy link are given as names, parent first. Swapping the
            // arguments asks for the reverse placement.
            const string MSSQL = "exec dbo.prAddTypeHierarchy @p_parent = :parent:, @p_child = :child:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddTypeHierarchy(p_parent => :parent:, p_child => :child:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // Same output pattern as CONF_NewType: key, placeholder and GetOutputParameter all use
            // pResult, and the id comes only from that slot.
            return db.ExecuteCommand(nameof(CONF_AddTypeHierarchy), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes child from under parent.
        /// </summary>
        public static void CONF_DelTypeHierarchy(this DbSession db, string parent, string child)
        {
            // Takes the same pair of names as CONF_AddTypeHierarchy, in the same order, and
            // returns nothing.
            const string MSSQL = "exec dbo.prDelTypeHierarchy @p_parent = :parent:, @p_child = :child:";
            const string PGSQL = "exec md_conf.prDelTypeHierarchy(p_parent => :parent:, p_child => :child:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child }
            };
            db.ExecuteCommand(nameof(CONF_DelTypeHierarchy), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The object or document types in tree order (_TREE_LEVEL).
        /// </summary>
        public static T CONF_GetTypesHierarchy<T>(this DbSession db, bool document, Func<IDbQuery, T> executor)
        {
            // The T-SQL call takes only the document flag, which chooses between the document
            // types and the object types.
            const string MSSQL = "exec dbo.prGetTypesHierarchy @p_document = :document:";
            // Besides its arguments, the PostgreSQL text names a cursor argument cr bound to
            // :pCr:, which has no entry in the parameters below. Every method here that calls
            // CreateQuery has this on the PostgreSQL side only.
            const string PGSQL = "exec md_conf.prGetTypesHierarchy(p_document => :document:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "document", DbType.Boolean, document }
            };
            // CreateQuery builds an IDbQuery from both texts and executor turns it into T. The
            // wrapper returns that T unchanged, so how the rows are read, and into what, is
            // decided by the caller's executor.
            return executor(db.CreateQuery(nameof(CONF_GetTypesHierarchy), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A new state; its id.
        /// </summary>
        public static int CONF_NewState(this DbSession db, string name, byte[] icon, bool saveHistory, string alias, string description)
        {
            // Creates the state with one output slot, as for types. Its id comes back through
            // @p_result.
            const string MSSQL = "exec dbo.prNewState @p_name = :name:, @p_icon = :icon:, @p_saveHistory = :saveHistory:, @p_alias = :alias:, @p_description = :description:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prNewState(p_name => :name:, p_icon => :icon:, p_saveHistory => :saveHistory:, p_alias => :alias:, p_description => :description:, p_result => :pResult:);";
            // icon is DbType.Binary from a byte[]. saveHistory is a plain bool here, so a value is
            // always sent at creation.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "icon", DbType.Binary, icon },
                { "saveHistory", DbType.Boolean, saveHistory },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The new state's id is read from pResult, as in the other creating wrappers.
            return db.ExecuteCommand(nameof(CONF_NewState), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// A state's properties; the values null are kept, the icon only with updateIcon.
        /// </summary>
        public static void CONF_UpdateState(this DbSession db, string name, string newName, byte[] icon, bool? saveHistory, bool updateIcon, string alias, string description)
        {
            // saveHistory is the only nullable value type among these arguments. The strings and
            // the icon can be null as references.
            const string MSSQL = "exec dbo.prUpdateState @p_name = :name:, @p_newName = :newName:, @p_icon = :icon:, @p_saveHistory = :saveHistory:, @p_updateIcon = :updateIcon:, @p_alias = :alias:, @p_description = :description:";
            const string PGSQL = "exec md_conf.prUpdateState(p_name => :name:, p_newName => :newName:, p_icon => :icon:, p_saveHistory => :saveHistory:, p_updateIcon => :updateIcon:, p_alias => :alias:, p_description => :description:);";
            // A bool? bound as DbType.Boolean: one DbType serves both the null and the non-null
            // case.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "icon", DbType.Binary, icon },
                { "saveHistory", DbType.Boolean, saveHistory },
                { "updateIcon", DbType.Boolean, updateIcon },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description }
            };
            // Returns nothing. A rename through newName is not reported back.
            db.ExecuteCommand(nameof(CONF_UpdateState), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A state no type and no object has.
        /// </summary>
        public static void CONF_DelState(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelState @p_name = :name:";
            const string PGSQL = "exec md_conf.prDelState(p_name => :name:);";
            // The delete takes only the name; the state's id plays no part.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // That no type or object has the state is not checked in this wrapper before
            // ExecuteCommand.
            db.ExecuteCommand(nameof(CONF_DelState), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The states.
        /// </summary>
        public static T CONF_GetStates<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            // The T-SQL call has no arguments at all.
            const string MSSQL = "exec dbo.prGetStates";
            const string PGSQL = "exec md_conf.prGetStates(cr => :pCr:);";
            // The set is empty but is still built and passed, so CreateQuery receives a parameter
            // set on every call.
            var parameters = new QueryParameters
            {

            };
            // All states come back through the caller's executor; no filter is applied in this
            // wrapper.
            return executor(db.CreateQuery(nameof(CONF_GetStates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The states of a type, its ancestors' too (_INHERITED).
        /// </summary>
        public static T CONF_GetTypeStates<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
        {
            // typeId is a numeric id, while the commands in this class take names. A caller that
            // holds only a name must get the id elsewhere first.
            const string MSSQL = "exec dbo.prGetTypeStates @p_idType = :typeId:";
            const string PGSQL = "exec md_conf.prGetTypeStates(p_idType => :typeId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId }
            };
            // The executor gets the query for prGetTypeStates; the wrapper adds nothing to its
            // rows.
            return executor(db.CreateQuery(nameof(CONF_GetTypeStates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Gives a type a state; the row's id.
        /// </summary>
        public static int CONF_AddTypeState(this DbSession db, string type, string state, bool versioning, int allowedSignRoles)
        {
            // allowedSignRoles is an int sent as Int32. The transition roles in CONF_AddStateState
            // are a short sent as Int16, so the two role values use different types here.
            const string MSSQL = "exec dbo.prAddTypeState @p_type = :type:, @p_state = :state:, @p_versioning = :versioning:, @p_allowedSignRoles = :allowedSignRoles:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddTypeState(p_type => :type:, p_state => :state:, p_versioning => :versioning:, p_allowedSignRoles => :allowedSignRoles:, p_result => :pResult:);";
            // Type and state are given by name; versioning and allowedSignRoles always carry a
            // value.
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "state", DbType.String, state },
                { "versioning", DbType.Boolean, versioning },
                { "allowedSignRoles", DbType.Int32, allowedSignRoles },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The id of the new type-state row comes back from pResult.
            return db.ExecuteCommand(nameof(CONF_AddTypeState), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes a state from a type none of whose objects is in it.
        /// </summary>
        public static void CONF_DelTypeState(this DbSession db, string type, string state)
        {
            // The pair of names type and state identifies the row that CONF_AddTypeState added.
            const string MSSQL = "exec dbo.prDelTypeState @p_type = :type:, @p_state = :state:";
            const string PGSQL = "exec md_conf.prDelTypeState(p_type => :type:, p_state => :state:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "state", DbType.String, state }
            };
            // That no object of the type is in the state is not tested in this wrapper before the
            // call.
            db.ExecuteCommand(nameof(CONF_DelTypeState), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The object or document types that have a state.
        /// </summary>
        public static T CONF_GetStateTypes<T>(this DbSession db, int stateId, bool document, Func<IDbQuery, T> executor)
        {
            // The state is given by id, and document picks document types or object types.
            const string MSSQL = "exec dbo.prGetStateTypes @p_idState = :stateId:, @p_document = :document:";
            const string PGSQL = "exec md_conf.prGetStateTypes(p_idState => :stateId:, p_document => :document:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "stateId", DbType.Int32, stateId },
                { "document", DbType.Boolean, document }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetStateTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A new attribute; its id.
        /// </summary>
        public static int CONF_NewAttribute(this DbSession db, string name, short type, string defValue, string source, string method, string list, short? defAccess, int onlyListItems, short system, string alias, string description)
        {
            // type, defAccess and system are shorts bound as Int16. onlyListItems is an int bound
            // as Int32.
            const string MSSQL = "exec dbo.prNewAttribute @p_name = :name:, @p_type = :type:, @p_defValue = :defValue:, @p_source = :source:, @p_method = :method:, @p_list = :list:, @p_defAccess = :defAccess:, @p_onlyListItems = :onlyListItems:, @p_system = :system:, @p_alias = :alias:, @p_description = :description:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prNewAttribute(p_name => :name:, p_type => :type:, p_defValue => :defValue:, p_source => :source:, p_method => :method:, p_list => :list:, p_defAccess => :defAccess:, p_onlyListItems => :onlyListItems:, p_system => :system:, p_alias => :alias:, p_description => :description:, p_result => :pResult:);";
            // defAccess is a short?, so it can be null at creation, while the other numeric
            // arguments always carry a value. source, method and list are strings passed through
            // as they come.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.Int16, type },
                { "defValue", DbType.String, defValue },
                { "source", DbType.String, source },
                { "method", DbType.String, method },
                { "list", DbType.String, list },
                { "defAccess", DbType.Int16, defAccess },
                { "onlyListItems", DbType.Int32, onlyListItems },
                { "system", DbType.Int16, system },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The new attribute's id is read from pResult.
            return db.ExecuteCommand(nameof(CONF_NewAttribute), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// An attribute's properties; the values null are kept.
        /// </summary>
        public static void CONF_UpdateAttribute(this DbSession db, string name, string newName, short? type, string defValue, string source, string method, string list, short? defAccess, int onlyListItems, short system, string alias, string description)
        {
            // type becomes a short? here, but onlyListItems and system stay non-nullable, so every
            // update sends a value for both.
            const string MSSQL = "exec dbo.prUpdateAttribute @p_name = :name:, @p_newName = :newName:, @p_type = :type:, @p_defValue = :defValue:, @p_source = :source:, @p_method = :method:, @p_list = :list:, @p_defAccess = :defAccess:, @p_onlyListItems = :onlyListItems:, @p_system = :system:, @p_alias = :alias:, @p_description = :description:";
            const string PGSQL = "exec md_conf.prUpdateAttribute(p_name => :name:, p_newName => :newName:, p_type => :type:, p_defValue => :defValue:, p_source => :source:, p_method => :method:, p_list => :list:, p_defAccess => :defAccess:, p_onlyListItems => :onlyListItems:, p_system => :system:, p_alias => :alias:, p_description => :description:);";
            // The short? values type and defAccess are bound as Int16, the same DbType as on
            // creation.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "type", DbType.Int16, type },
                { "defValue", DbType.String, defValue },
                { "source", DbType.String, source },
                { "method", DbType.String, method },
                { "list", DbType.String, list },
                { "defAccess", DbType.Int16, defAccess },
                { "onlyListItems", DbType.Int32, onlyListItems },
                { "system", DbType.Int16, system },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description }
            };
            // Nothing is returned, and no outcome is checked in this wrapper.
            db.ExecuteCommand(nameof(CONF_UpdateAttribute), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// An attribute no object or link has a value of.
        /// </summary>
        public static void CONF_DelAttribute(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelAttribute @p_name = :name:";
            const string PGSQL = "exec md_conf.prDelAttribute(p_name => :name:);";
            // The attribute is removed by its name alone.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // That no object or link has a value of the attribute is not checked in this wrapper
            // before ExecuteCommand.
            db.ExecuteCommand(nameof(CONF_DelAttribute), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The attributes.
        /// </summary>
        public static T CONF_GetAttrs<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAttrs";
            const string PGSQL = "exec md_conf.prGetAttrs(cr => :pCr:);";
            // Empty set, as for CONF_GetStates: the procedure takes no filter.
            var parameters = new QueryParameters
            {

            };
            // All attributes come back through executor.
            return executor(db.CreateQuery(nameof(CONF_GetAttrs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The attributes of a type, its ancestors' too (_INHERITED).
        /// </summary>
        public static T CONF_GetTypeAttrs<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
        {
            // typeId is an id. Inherited attributes come from the procedure, not from this
            // wrapper.
            const string MSSQL = "exec dbo.prGetTypeAttrs @p_idType = :typeId:";
            const string PGSQL = "exec md_conf.prGetTypeAttrs(p_idType => :typeId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId }
            };
            // executor decides how the rows of the attribute list are read.
            return executor(db.CreateQuery(nameof(CONF_GetTypeAttrs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The object or document types that have an attribute.
        /// </summary>
        public static T CONF_GetAttrTypes<T>(this DbSession db, int attrId, bool document, Func<IDbQuery, T> executor)
        {
            // attrId is an id, and document chooses document types or object types.
            const string MSSQL = "exec dbo.prGetAttrTypes @p_idAttr = :attrId:, @p_document = :document:";
            const string PGSQL = "exec md_conf.prGetAttrTypes(p_idAttr => :attrId:, p_document => :document:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "attrId", DbType.Int32, attrId },
                { "document", DbType.Boolean, document }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetAttrTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Gives a type an attribute; the row's id.
        /// </summary>
        public static int CONF_AddTypeAttr(this DbSession db, string type, string attr, bool obligatory, string rule)
        {
            // obligatory is a bool. rule is a string passed as it comes, possibly null.
            const string MSSQL = "exec dbo.prAddTypeAttr @p_type = :type:, @p_attr = :attr:, @p_obligatory = :obligatory:, @p_rule = :rule:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddTypeAttr(p_type => :type:, p_attr => :attr:, p_obligatory => :obligatory:, p_rule => :rule:, p_result => :pResult:);";
            // Type and attribute are given by name, like the other commands in this class.
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "attr", DbType.String, attr },
                { "obligatory", DbType.Boolean, obligatory },
                { "rule", DbType.String, rule },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The id of the new type-attribute row comes back from pResult.
            return db.ExecuteCommand(nameof(CONF_AddTypeAttr), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes an attribute from a type.
        /// </summary>
        public static void CONF_DelTypeAttr(this DbSession db, string type, string attr)
        {
            // The pair type and attr identifies the row that CONF_AddTypeAttr added.
            const string MSSQL = "exec dbo.prDelTypeAttr @p_type = :type:, @p_attr = :attr:";
            const string PGSQL = "exec md_conf.prDelTypeAttr(p_type => :type:, p_attr => :attr:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "attr", DbType.String, attr }
            };
            // Returns nothing.
            db.ExecuteCommand(nameof(CONF_DelTypeAttr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Whether a type's attribute is copied to a new version and to a copy.
        /// </summary>
        public static void CONF_SetTypeAttributeCopyOptions(this DbSession db, string type, string attr, bool onCreateVersion, bool onCreateCopy)
        {
            // Both flags are sent on every call, so both are set together; changing one means
            // passing the current value of the other.
            const string MSSQL = "exec dbo.prSetTypeAttributeCopyOptions @p_type = :type:, @p_attr = :attr:, @p_onCreateVersion = :onCreateVersion:, @p_onCreateCopy = :onCreateCopy:";
            const string PGSQL = "exec md_conf.prSetTypeAttributeCopyOptions(p_type => :type:, p_attr => :attr:, p_onCreateVersion => :onCreateVersion:, p_onCreateCopy => :onCreateCopy:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "attr", DbType.String, attr },
                { "onCreateVersion", DbType.Boolean, onCreateVersion },
                { "onCreateCopy", DbType.Boolean, onCreateCopy }
            };
            // No output slot: the new options are not echoed back.
            db.ExecuteCommand(nameof(CONF_SetTypeAttributeCopyOptions), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A new link type (order null: the last); its id.
        /// </summary>
        public static int CONF_NewLink(this DbSession db, string name, int type, string inverseName, byte[] icon, int? order, string alias, string description)
        {
            // type is an int sent as Int32 here, unlike an attribute's short type. order is an
            // int? and may be null.
            const string MSSQL = "exec dbo.prNewLink @p_name = :name:, @p_type = :type:, @p_inverseName = :inverseName:, @p_icon = :icon:, @p_order = :order:, @p_alias = :alias:, @p_description = :description:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prNewLink(p_name => :name:, p_type => :type:, p_inverseName => :inverseName:, p_icon => :icon:, p_order => :order:, p_alias => :alias:, p_description => :description:, p_result => :pResult:);";
            // inverseName and icon are strings or bytes passed as they come.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "inverseName", DbType.String, inverseName },
                { "icon", DbType.Binary, icon },
                { "order", DbType.Int32, order },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The new link type's id is read from pResult.
            return db.ExecuteCommand(nameof(CONF_NewLink), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// A link type's properties; the values null are kept, the icon only with updateIcon.
        /// </summary>
        public static void CONF_UpdateLink(this DbSession db, string name, string newName, string inverseName, int? order, byte[] icon, bool updateIcon, string alias, string description)
        {
            // order can also be set here, beside CONF_UpdateLinkOrder. This wrapper returns
            // nothing, while CONF_UpdateLinkOrder reports a status code.
            const string MSSQL = "exec dbo.prUpdateLink @p_name = :name:, @p_newName = :newName:, @p_inverseName = :inverseName:, @p_order = :order:, @p_icon = :icon:, @p_updateIcon = :updateIcon:, @p_alias = :alias:, @p_description = :description:";
            const string PGSQL = "exec md_conf.prUpdateLink(p_name => :name:, p_newName => :newName:, p_inverseName => :inverseName:, p_order => :order:, p_icon => :icon:, p_updateIcon => :updateIcon:, p_alias => :alias:, p_description => :description:);";
            // order is bound as Int32 whether it holds a value or null. icon is bound on every
            // call beside updateIcon.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "inverseName", DbType.String, inverseName },
                { "order", DbType.Int32, order },
                { "icon", DbType.Binary, icon },
                { "updateIcon", DbType.Boolean, updateIcon },
                { "alias", DbType.String, alias },
                { "description", DbType.String, description }
            };
            // No outcome is checked in this wrapper.
            db.ExecuteCommand(nameof(CONF_UpdateLink), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A link type no link of objects has.
        /// </summary>
        public static void CONF_DeleteLink(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDeleteLink @p_name = :name:";
            const string PGSQL = "exec md_conf.prDeleteLink(p_name => :name:);";
            // The link type is deleted by its name alone.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // That no link of objects has the link type is not tested in this wrapper before the
            // call.
            db.ExecuteCommand(nameof(CONF_DeleteLink), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The link types in their order.
        /// </summary>
        public static T CONF_GetLinks<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetLinks";
            const string PGSQL = "exec md_conf.prGetLinks(cr => :pCr:);";
            // Empty set: the procedure takes no filter.
            var parameters = new QueryParameters
            {

            };
            // The rows come back in the procedure's order, read through executor.
            return executor(db.CreateQuery(nameof(CONF_GetLinks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Moves a link type to its place: 0 done, 1 no such link type, 2 the place is out of range.
        /// </summary>
        public static int CONF_UpdateLinkOrder(this DbSession db, string name, int order)
        {
            // The output slot pResult carries a status code here instead of an id.
            const string MSSQL = "exec dbo.prUpdateLinkOrder @p_name = :name:, @p_order = :order:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prUpdateLinkOrder(p_name => :name:, p_order => :order:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "order", DbType.Int32, order },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The code is returned as it comes. Nothing in this wrapper turns 1 or 2 into an
            // exception, so a caller that ignores the result will not notice a failed move.
            return db.ExecuteCommand(nameof(CONF_UpdateLinkOrder), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Allows a link type between two types; the row's id.
        /// </summary>
        public static int CONF_AddTypeLink(this DbSession db, string parent, string child, string link, bool quantity, int multRule, bool transRight, int onCreateVersion, int onCreateCopy, bool structural, bool ordered)
        {
            // Ten inputs. onCreateVersion and onCreateCopy are ints bound as Int32 here, but bools
            // in both copy-option setters, so the DbTypes must not be mixed up when entries are
            // edited.
            const string MSSQL = "exec dbo.prAddTypeLink @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_quantity = :quantity:, @p_multRule = :multRule:, @p_transRight = :transRight:, @p_onCreateVersion = :onCreateVersion:, @p_onCreateCopy = :onCreateCopy:, @p_structural = :structural:, @p_ordered = :ordered:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddTypeLink(p_parent => :parent:, p_child => :child:, p_link => :link:, p_quantity => :quantity:, p_multRule => :multRule:, p_transRight => :transRight:, p_onCreateVersion => :onCreateVersion:, p_onCreateCopy => :onCreateCopy:, p_structural => :structural:, p_ordered => :ordered:, p_result => :pResult:);";
            // parent, child and link are names. The flags quantity, transRight, structural and
            // ordered are Booleans, and multRule is an Int32.
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "quantity", DbType.Boolean, quantity },
                { "multRule", DbType.Int32, multRule },
                { "transRight", DbType.Boolean, transRight },
                { "onCreateVersion", DbType.Int32, onCreateVersion },
                { "onCreateCopy", DbType.Int32, onCreateCopy },
                { "structural", DbType.Boolean, structural },
                { "ordered", DbType.Boolean, ordered },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The id of the new type-link row comes back from pResult.
            return db.ExecuteCommand(nameof(CONF_AddTypeLink), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes a link type from between two types, with its attributes.
        /// </summary>
        public static void CONF_DelTypeLink(this DbSession db, string parent, string child, string link)
        {
            // The triple parent, child and link identifies the row, in the same order
            // CONF_AddTypeLink takes it.
            const string MSSQL = "exec dbo.prDelTypeLink @p_parent = :parent:, @p_child = :child:, @p_link = :link:";
            const string PGSQL = "exec md_conf.prDelTypeLink(p_parent => :parent:, p_child => :child:, p_link => :link:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link }
            };
            // Returns nothing. Any removal of link attributes is left to the procedure.
            db.ExecuteCommand(nameof(CONF_DelTypeLink), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The object or document types a type links to (by a link type, or any when empty).
        /// </summary>
        public static T CONF_GetTypeTypes<T>(this DbSession db, int typeId, bool document, string link, Func<IDbQuery, T> executor)
        {
            // The type is given by id but the link type by name, as a string.
            const string MSSQL = "exec dbo.prGetTypeTypes @p_idType = :typeId:, @p_document = :document:, @p_link = :link:";
            const string PGSQL = "exec md_conf.prGetTypeTypes(p_idType => :typeId:, p_document => :document:, p_link => :link:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId },
                { "document", DbType.Boolean, document },
                { "link", DbType.String, link }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetTypeTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The links of a type as the parent.
        /// </summary>
        public static T CONF_GetAllTypeLinks<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
        {
            // Same shape as CONF_GetAllTypeParents; only the procedure differs, so swapping the
            // two procedure names would swap the parent and the child view.
            const string MSSQL = "exec dbo.prGetAllTypeLinks @p_idType = :typeId:";
            const string PGSQL = "exec md_conf.prGetAllTypeLinks(p_idType => :typeId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId }
            };
            // The executor reads the rows of the links where the type is the parent.
            return executor(db.CreateQuery(nameof(CONF_GetAllTypeLinks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The links of a type as the child.
        /// </summary>
        public static T CONF_GetAllTypeParents<T>(this DbSession db, int typeId, Func<IDbQuery, T> executor)
        {
            // The type is given by id, as in CONF_GetAllTypeLinks.
            const string MSSQL = "exec dbo.prGetAllTypeParents @p_idType = :typeId:";
            const string PGSQL = "exec md_conf.prGetAllTypeParents(p_idType => :typeId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId }
            };
            // The executor reads the rows of the links where the type is the child.
            return executor(db.CreateQuery(nameof(CONF_GetAllTypeParents), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Gives the links between two types an attribute; the row's id.
        /// </summary>
        public static int CONF_AddLinkAttr(this DbSession db, string parent, string child, string link, string attr)
        {
            // The first three names are the same triple that CONF_AddTypeLink and CONF_DelTypeLink
            // take; attr names the attribute to add.
            const string MSSQL = "exec dbo.prAddLinkAttr @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_attr = :attr:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddLinkAttr(p_parent => :parent:, p_child => :child:, p_link => :link:, p_attr => :attr:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "attr", DbType.String, attr },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The id of the new link-attribute row comes back from pResult.
            return db.ExecuteCommand(nameof(CONF_AddLinkAttr), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes an attribute from the links between two types.
        /// </summary>
        public static void CONF_DelLinkAttr(this DbSession db, string parent, string child, string link, string attr)
        {
            // The same four names as CONF_AddLinkAttr, in the same order.
            const string MSSQL = "exec dbo.prDelLinkAttr @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_attr = :attr:";
            const string PGSQL = "exec md_conf.prDelLinkAttr(p_parent => :parent:, p_child => :child:, p_link => :link:, p_attr => :attr:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "attr", DbType.String, attr }
            };
            // Returns nothing.
            db.ExecuteCommand(nameof(CONF_DelLinkAttr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Whether a link attribute is copied to a new version and to a copy.
        /// </summary>
        public static void CONF_SetTypeLinkAttributeCopyOptions(this DbSession db, string parent, string child, string link, string attr, bool onCreateVersion, bool onCreateCopy)
        {
            // Unlike CONF_AddTypeLink, the two copy flags here are bools bound as Boolean. Both
            // are sent together on every call.
            const string MSSQL = "exec dbo.prSetTypeLinkAttributeCopyOptions @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_attr = :attr:, @p_onCreateVersion = :onCreateVersion:, @p_onCreateCopy = :onCreateCopy:";
            const string PGSQL = "exec md_conf.prSetTypeLinkAttributeCopyOptions(p_parent => :parent:, p_child => :child:, p_link => :link:, p_attr => :attr:, p_onCreateVersion => :onCreateVersion:, p_onCreateCopy => :onCreateCopy:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "attr", DbType.String, attr },
                { "onCreateVersion", DbType.Boolean, onCreateVersion },
                { "onCreateCopy", DbType.Boolean, onCreateCopy }
            };
            // No outcome is checked in this wrapper.
            db.ExecuteCommand(nameof(CONF_SetTypeLinkAttributeCopyOptions), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The attributes of the links between two types.
        /// </summary>
        public static T CONF_GetTypeTypeAttrs<T>(this DbSession db, int parentId, int childId, string link, Func<IDbQuery, T> executor)
        {
            // parentId and childId are ids, but the link type is a name.
            const string MSSQL = "exec dbo.prGetTypeTypeAttrs @p_idParent = :parentId:, @p_idChild = :childId:, @p_link = :link:";
            const string PGSQL = "exec md_conf.prGetTypeTypeAttrs(p_idParent => :parentId:, p_idChild => :childId:, p_link => :link:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "parentId", DbType.Int32, parentId },
                { "childId", DbType.Int32, childId },
                { "link", DbType.String, link }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetTypeTypeAttrs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The links between types that have an attribute.
        /// </summary>
        public static T CONF_GetAttrLinks<T>(this DbSession db, int attrId, Func<IDbQuery, T> executor)
        {
            // The attribute is given by its id alone.
            const string MSSQL = "exec dbo.prGetAttrLinks @p_idAttr = :attrId:";
            const string PGSQL = "exec md_conf.prGetAttrLinks(p_idAttr => :attrId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "attrId", DbType.Int32, attrId }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetAttrLinks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The links between types by a link type whose links have (has) or have not the attribute.
        /// </summary>
        public static T CONF_GetAttrTypeTypes<T>(this DbSession db, int attrId, string link, bool parentDocument, bool childDocument, bool has, Func<IDbQuery, T> executor)
        {
            // parentDocument and childDocument choose the document or the object side of each end
            // separately. has picks between the links that have the attribute and those that lack
            // it: has=false asks for the links that lack it.
            const string MSSQL = "exec dbo.prGetAttrTypeTypes @p_idAttr = :attrId:, @p_link = :link:, @p_parentDocument = :parentDocument:, @p_childDocument = :childDocument:, @p_has = :has:";
            const string PGSQL = "exec md_conf.prGetAttrTypeTypes(p_idAttr => :attrId:, p_link => :link:, p_parentDocument => :parentDocument:, p_childDocument => :childDocument:, p_has => :has:, cr => :pCr:);";
            // Five inputs with no output. The attribute is given by id and the link type by name.
            var parameters = new QueryParameters
            {
                { "attrId", DbType.Int32, attrId },
                { "link", DbType.String, link },
                { "parentDocument", DbType.Boolean, parentDocument },
                { "childDocument", DbType.Boolean, childDocument },
                { "has", DbType.Boolean, has }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetAttrTypeTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The document types an attribute of a type determines.
        /// </summary>
        public static T CONF_GetTypeAttrDocs<T>(this DbSession db, int typeAttrId, Func<IDbQuery, T> executor)
        {
            // typeAttrId is the id of a type-attribute row, not the id of a type or of an
            // attribute.
            const string MSSQL = "exec dbo.prGetTypeAttrDocs @p_idTypeAttr = :typeAttrId:";
            const string PGSQL = "exec md_conf.prGetTypeAttrDocs(p_idTypeAttr => :typeAttrId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeAttrId", DbType.Int32, typeAttrId }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetTypeAttrDocs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A transition of a type's objects between two of its states; its id.
        /// </summary>
        public static int CONF_AddStateState(this DbSession db, string type, string state, string nextState, short transSignRoles)
        {
            // type, state and nextState are names. transSignRoles is a short bound as Int16,
            // unlike the Int32 allowedSignRoles of CONF_AddTypeState.
            const string MSSQL = "exec dbo.prAddStateState @p_type = :type:, @p_state = :state:, @p_nextState = :nextState:, @p_transSignRoles = :transSignRoles:, @p_result = :pResult: out";
            const string PGSQL = "exec md_conf.prAddStateState(p_type => :type:, p_state => :state:, p_nextState => :nextState:, p_transSignRoles => :transSignRoles:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "state", DbType.String, state },
                { "nextState", DbType.String, nextState },
                { "transSignRoles", DbType.Int16, transSignRoles },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The transition's id comes back from pResult.
            return db.ExecuteCommand(nameof(CONF_AddStateState), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// The sign roles of a transition.
        /// </summary>
        public static void CONF_UpdStateTransition(this DbSession db, string type, string state, string nextState, short transSignRoles)
        {
            // The same triple as CONF_AddStateState selects the transition. Only transSignRoles
            // carries new data.
            const string MSSQL = "exec dbo.prUpdStateTransition @p_type = :type:, @p_state = :state:, @p_nextState = :nextState:, @p_transSignRoles = :transSignRoles:";
            const string PGSQL = "exec md_conf.prUpdStateTransition(p_type => :type:, p_state => :state:, p_nextState => :nextState:, p_transSignRoles => :transSignRoles:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "state", DbType.String, state },
                { "nextState", DbType.String, nextState },
                { "transSignRoles", DbType.Int16, transSignRoles }
            };
            // Returns nothing.
            db.ExecuteCommand(nameof(CONF_UpdStateTransition), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A transition of a type's objects.
        /// </summary>
        public static void CONF_DelStateState(this DbSession db, string type, string state, string nextState)
        {
            // The triple type, state and nextState identifies the transition to remove. Direction
            // matters: swapping state and nextState names the reverse transition.
            const string MSSQL = "exec dbo.prDelStateState @p_type = :type:, @p_state = :state:, @p_nextState = :nextState:";
            const string PGSQL = "exec md_conf.prDelStateState(p_type => :type:, p_state => :state:, p_nextState => :nextState:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "state", DbType.String, state },
                { "nextState", DbType.String, nextState }
            };
            // Returns nothing; no outcome is checked in this wrapper.
            db.ExecuteCommand(nameof(CONF_DelStateState), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The transitions of all types.
        /// </summary>
        public static T CONF_GetStateTransitions<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetStateTransitions";
            const string PGSQL = "exec md_conf.prGetStateTransitions(cr => :pCr:);";
            // Empty set: transitions of every type come back in one call.
            var parameters = new QueryParameters
            {

            };
            // The executor reads the rows of all transitions.
            return executor(db.CreateQuery(nameof(CONF_GetStateTransitions), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The states a type's objects go to from a state (next), or come from to it.
        /// </summary>
        public static T CONF_GetStateNextStates<T>(this DbSession db, int typeId, int stateId, bool next, Func<IDbQuery, T> executor)
        {
            // next=true asks for the states reachable from stateId. next=false asks for the states
            // that lead into it. Type and state are both given by id.
            const string MSSQL = "exec dbo.prGetStateNextStates @p_idType = :typeId:, @p_idState = :stateId:, @p_next = :next:";
            const string PGSQL = "exec md_conf.prGetStateNextStates(p_idType => :typeId:, p_idState => :stateId:, p_next => :next:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId },
                { "stateId", DbType.Int32, stateId },
                { "next", DbType.Boolean, next }
            };
            // Rows reach the caller only through executor.
            return executor(db.CreateQuery(nameof(CONF_GetStateNextStates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The document types a link between types determines.
        /// </summary>
        public static T CONF_GetTypeTypeDocs<T>(this DbSession db, int typeLinkId, Func<IDbQuery, T> executor)
        {
            // typeLinkId is the id of a type-link row, not of a type or of a link type.
            const string MSSQL = "exec dbo.prGetTypeTypeDocs @p_idTypeLink = :typeLinkId:";
            const string PGSQL = "exec md_conf.prGetTypeTypeDocs(p_idTypeLink => :typeLinkId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "typeLinkId", DbType.Int32, typeLinkId }
            };
            // The executor reads the rows of the document types; the wrapper adds nothing to them.
            return executor(db.CreateQuery(nameof(CONF_GetTypeTypeDocs), MSSQL, PGSQL, parameters));
        }
    }
}
