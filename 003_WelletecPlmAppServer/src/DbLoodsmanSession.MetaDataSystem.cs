/*
 * Reads metadata through stored procedures, one static extension method on DbSession per
 * procedure, with no state shared between calls, so they may be made in any order. Each method
 * holds the call text twice, once for SQL Server and once for PostgreSQL, binds its arguments
 * under names that match the placeholders written as :name:, and labels the query with the
 * method's own name. Most methods hand the query built by CreateQuery to the caller's executor and
 * return whatever it returns. The two id lookups instead run ExecuteCommand themselves and return
 * an int output parameter.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the client's metadata reads (MainSystem/MetaDataSystem, Database/metadatasystem.sql): the logged-in user,
    /// the attributes, the user groups, the types and links as the client reads them, the use cases and input templates.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// One row of the user: _ID, _NAME, _FULLNAME, _PROFILE, _ID_PROFILE, _USERDIR, _FILEDIR.
        /// </summary>
        public static T MD_GetUserInfo<T>(this DbSession db, int userId, Func<IDbQuery, T> executor)
        {
            // The SQL Server text binds each value to a named procedure parameter, so their order
            // in the text does not matter. The PostgreSQL text does the same with =>, and it also
            // passes cr => :pCr:, a name that the parameters below do not declare.
            const string MSSQL = "exec dbo.prGetUserInfo @p_inIdUser = :pIdUser:";
            const string PGSQL = "exec md_types.prGetUserInfo(p_inIdUser => :pIdUser:, cr => :pCr:);";
            // The key "pIdUser" must equal the name between the colons in both texts, so a rename
            // has to change all three places together.
            var parameters = new QueryParameters
            {
                { "pIdUser", DbType.Int32, userId }
            };
            // nameof ties the query's label to the method name, so renaming the method also
            // changes the label CreateQuery receives. The caller's executor gets the query, and
            // its result is returned unchanged.
            return executor(db.CreateQuery(nameof(MD_GetUserInfo), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The attributes by mode: 0 all, 1 those that are not system, 2 the system ones.
        /// </summary>
        public static T MD_GetAttributeList2<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
        {
            // mode is sent to the procedure unchecked; a value outside 0 to 2 is not rejected
            // here.
            const string MSSQL = "exec dbo.prGetAttributeList2 @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetAttributeList2(p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetAttributeList2), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The user groups: _ID, _NAME, _FULLNAME, _IS_ADMIN.
        /// </summary>
        public static T MD_GetUserGroupList<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            // With no arguments, the SQL Server text names only the procedure and the PostgreSQL
            // text keeps only the cr argument. An empty parameter set is still passed rather than
            // none.
            const string MSSQL = "exec dbo.prGetUserGroupList";
            const string PGSQL = "exec md_types.prGetUserGroupList(cr => :pCr:);";
            return executor(db.CreateQuery(nameof(MD_GetUserGroupList), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// A type's id by its name; 0 for none.
        /// </summary>
        public static int MD_GetTypeId(this DbSession db, string typeName)
        {
            // Here the result comes back through an output parameter rather than rows: SQL Server
            // marks :pResult: with out, PostgreSQL passes it by name, and neither text carries a
            // cr argument.
            const string MSSQL = "exec dbo.prGetTypeId @p_stTypeName = :pTypeName:, @p_inIdType = :pResult: out";
            const string PGSQL = "exec md_types.prGetTypeId(p_stTypeName => :pTypeName:, p_inIdType => :pResult:);";
            // pResult is declared as Output and Int32 with no value, and its name must match both
            // placeholders and the string read back below.
            var parameters = new QueryParameters
            {
                { "pTypeName", DbType.String, typeName },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // ExecuteCommand is used here instead of CreateQuery and an executor, and
            // GetOutputParameter<int> reads pResult from what it returns; int matches the Int32
            // declared above.
            return db.ExecuteCommand(nameof(MD_GetTypeId), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// An attribute's id by its name; 0 for none.
        /// </summary>
        public static int MD_GetAttrId(this DbSession db, string attrName)
        {
            // Same pattern as MD_GetTypeId, with pAttrName going in and pResult coming out. All
            // four spellings of pResult (two texts, the declaration and the read) must stay equal.
            const string MSSQL = "exec dbo.prGetAttrId @p_stAttrName = :pAttrName:, @p_inIdAttr = :pResult: out";
            const string PGSQL = "exec md_types.prGetAttrId(p_stAttrName => :pAttrName:, p_inIdAttr => :pResult:);";
            var parameters = new QueryParameters
            {
                { "pAttrName", DbType.String, attrName },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(MD_GetAttrId), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// The object types with their key attribute, initial state and external server (GetTypeList, GetTypeListEx).
        /// </summary>
        public static T MD_GetTypeList<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeList";
            const string PGSQL = "exec md_types.prGetTypeList(cr => :pCr:);";
            return executor(db.CreateQuery(nameof(MD_GetTypeList), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// The links allowed between types, from either side (_DIRECTION 1 the first type is the parent, -1 the child).
        /// </summary>
        public static T MD_GetLinkListEx<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetLinkListEx";
            const string PGSQL = "exec md_types.prGetLinkListEx(cr => :pCr:);";
            return executor(db.CreateQuery(nameof(MD_GetLinkListEx), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// Takes the type by numeric id, where MD_GetLinkAttrForTypes2 below takes types by name.
        /// mode passes through unchecked to the procedure's p_inMode.
        /// </summary>
        public static T MD_GetInfoAboutType<T>(this DbSession db, int typeId, int mode, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetInfoAboutType @p_inIdType = :pIdType:, @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetInfoAboutType(p_inIdType => :pIdType:, p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pIdType", DbType.Int32, typeId },
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetInfoAboutType), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Parent, child and link are named by strings, not ids, and each goes to its own
        /// parameter. Swapping parentType and childType at a call site therefore changes the query
        /// without any error here.
        /// </summary>
        public static T MD_GetLinkAttrForTypes2<T>(this DbSession db, string parentType, string childType, string linkType, int mode,
            Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetLinkAttrForTypes2 @p_stParentType = :pParent:, @p_stChildType = :pChild:, @p_stLinkType = :pLink:, @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetLinkAttrForTypes2(p_stParentType => :pParent:, p_stChildType => :pChild:, p_stLinkType => :pLink:, p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pParent", DbType.String, parentType },
                { "pChild", DbType.String, childType },
                { "pLink", DbType.String, linkType },
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetLinkAttrForTypes2), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The attribute is given by name, as in MD_GetAttrId, rather than by id; mode passes
        /// through unchanged.
        /// </summary>
        public static T MD_GetInfoAboutAttribute<T>(this DbSession db, string attrName, int mode, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetInfoAboutAttribute @p_stAttrName = :pAttrName:, @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetInfoAboutAttribute(p_stAttrName => :pAttrName:, p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pAttrName", DbType.String, attrName },
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetInfoAboutAttribute), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Both ids are sent as Int32, and nothing here checks that stateId is a state of typeId.
        /// </summary>
        public static T MD_GetTypeStateAccess2<T>(this DbSession db, int typeId, int stateId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeStateAccess2 @p_inIdType = :pIdType:, @p_inIdState = :pIdState:";
            const string PGSQL = "exec md_types.prGetTypeStateAccess2(p_inIdType => :pIdType:, p_inIdState => :pIdState:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pIdType", DbType.Int32, typeId },
                { "pIdState", DbType.Int32, stateId }
            };
            return executor(db.CreateQuery(nameof(MD_GetTypeStateAccess2), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// GetInfoAboutCurrentBase's modes 2, 3, 10, 12, 51 and 61.
        /// </summary>
        public static T MD_GetInfoAboutCurrentBase<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
        {
            // Only the mode is sent. The list of modes in the summary is not enforced here, so any
            // other int reaches the procedure as well.
            const string MSSQL = "exec dbo.prGetInfoAboutCurrentBase @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetInfoAboutCurrentBase(p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetInfoAboutCurrentBase), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The use cases of a proxy, parent type and document type (0: any) with their rules for a command.
        /// </summary>
        public static T CVI_GetProxyUseCasesAndRules<T>(this DbSession db, int idProxy, int idParent, int idDocument, int command,
            Func<IDbQuery, T> executor)
        {
            // From here on, the PostgreSQL texts call procedures in md_integration and
            // md_templates rather than md_types, while on SQL Server all of them sit in dbo.
            // Moving a procedure between schemas changes only one of the two texts.
            const string MSSQL = "exec dbo.prGetProxyUseCasesAndRules @p_idProxy = :idProxy:, @p_idParent = :idParent:, @p_idDocument = :idDocument:, @p_command = :command:";
            const string PGSQL = "exec md_integration.prGetProxyUseCasesAndRules(p_idProxy => :idProxy:, p_idParent => :idParent:, p_idDocument => :idDocument:, p_command => :command:, cr => :pCr:);";
            // These keys drop the p prefix used above (idProxy, not pIdProxy) and still match
            // their placeholders. A zero is sent as an ordinary Int32 value, not as a null.
            var parameters = new QueryParameters
            {
                { "idProxy", DbType.Int32, idProxy },
                { "idParent", DbType.Int32, idParent },
                { "idDocument", DbType.Int32, idDocument },
                { "command", DbType.Int32, command }
            };
            return executor(db.CreateQuery(nameof(CVI_GetProxyUseCasesAndRules), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetUseCaseConditions<T>(this DbSession db, int idUseCase, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUseCaseConditions @p_idUseCase = :idUseCase:";
            const string PGSQL = "exec md_integration.prGetUseCaseConditions(p_idUseCase => :idUseCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUseCase", DbType.Int32, idUseCase }
            };
            return executor(db.CreateQuery(nameof(CVI_GetUseCaseConditions), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetTypeInputTemplates<T>(this DbSession db, int idType, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeInputTemplates @p_idType = :idType:";
            const string PGSQL = "exec md_templates.prGetTypeInputTemplates(p_idType => :idType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType }
            };
            return executor(db.CreateQuery(nameof(CVI_GetTypeInputTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Takes no filter: every row the procedure returns goes to the executor.
        /// CVI_GetTypeLinkAttrTemplatesByNames below narrows the result by names instead.
        /// </summary>
        public static T CVI_GetLinkAttrInputTemplates<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetLinkAttrInputTemplates";
            const string PGSQL = "exec md_templates.prGetLinkAttrInputTemplates(cr => :pCr:);";
            return executor(db.CreateQuery(nameof(CVI_GetLinkAttrInputTemplates), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// The four filters are names bound as strings, not ids, in the same style as
        /// MD_GetLinkAttrForTypes2 for parent, child and link.
        /// </summary>
        public static T CVI_GetTypeLinkAttrTemplatesByNames<T>(this DbSession db, string parentName, string childName, string linkName,
            string attrName, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeLinkAttrTemplatesByNames @p_parentName = :parentName:, @p_childName = :childName:, @p_linkName = :linkName:, @p_attrName = :attrName:";
            const string PGSQL = "exec md_templates.prGetTypeLinkAttrTemplatesByNames(p_parentName => :parentName:, p_childName => :childName:, p_linkName => :linkName:, p_attrName => :attrName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "parentName", DbType.String, parentName },
                { "childName", DbType.String, childName },
                { "linkName", DbType.String, linkName },
                { "attrName", DbType.String, attrName }
            };
            return executor(db.CreateQuery(nameof(CVI_GetTypeLinkAttrTemplatesByNames), MSSQL, PGSQL, parameters));
        }
    }
}
