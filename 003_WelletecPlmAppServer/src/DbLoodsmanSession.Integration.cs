/*
 * Maps the integration setup procedures to DbSession extension methods, each pairing a SQL Server
 * text in dbo with a PostgreSQL text in md_integration whose named placeholders the
 * QueryParameters keys repeat. Methods prefixed CED_ run at once through ExecuteCommand, and those
 * creating a condition group, proxy, translator or use case read the new id back under the key
 * pResult. Methods prefixed CVI_ build a query and hand it to the caller's executor, all except
 * CVI_SetProxyUseCaseRule, which runs as a command. Ids tie the calls together: a group from
 * CED_CreateConditionGroup fills the idCondGroup of proxies, use cases and conditions, and a proxy
 * from CED_NewProxy fills the idProxy of translators and use cases.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the integration configuration: proxies (client applications) with their translators, use cases (document types a proxy opens) and their rules, condition groups, and the attributes and links that determine a document.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Adds one attribute to those that determine a document, by the ids of the document and
        /// the attribute type; CED_DelAttrDetermination takes the same pair of ids to remove it.
        /// </summary>
        public static void CED_AddAttrDetermination(this DbSession db, int idDocument, int idTypeAttr)
        {
            const string MSSQL = "exec dbo.prAddAttrDetermination @p_idDocument = :idDocument:, @p_idTypeAttr = :idTypeAttr:";
            // The PostgreSQL parameter names repeat the SQL Server ones without the @ sign, so
            // adding an argument means editing both texts and the parameter list together.
            const string PGSQL = "exec md_integration.prAddAttrDetermination(p_idDocument => :idDocument:, p_idTypeAttr => :idTypeAttr:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument },
                { "idTypeAttr", DbType.Int32, idTypeAttr }
            };
            db.ExecuteCommand(nameof(CED_AddAttrDetermination), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes three names instead of ids, so the document, type and attribute are looked up
        /// inside the procedure; the type name goes beside the attribute name, so the attribute is
        /// given by the pair.
        /// </summary>
        public static void CED_AddAttrDetermination_Names(this DbSession db, string documentName, string typeName, string attrName)
        {
            const string MSSQL = "exec dbo.prAddAttrDetermination_Names @p_documentName = :documentName:, @p_typeName = :typeName:, @p_attrName = :attrName:";
            const string PGSQL = "exec md_integration.prAddAttrDetermination_Names(p_documentName => :documentName:, p_typeName => :typeName:, p_attrName => :attrName:);";
            var parameters = new QueryParameters
            {
                { "documentName", DbType.String, documentName },
                { "typeName", DbType.String, typeName },
                { "attrName", DbType.String, attrName }
            };
            db.ExecuteCommand(nameof(CED_AddAttrDetermination_Names), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Adds one entity to a condition group: idEntity together with entityType, a 16-bit code,
        /// says which entity, and proxyEntity is a string passed as given.
        /// </summary>
        public static void CED_AddCondition(this DbSession db, int idCondGroup, int idEntity, short entityType, string proxyEntity)
        {
            const string MSSQL = "exec dbo.prAddCondition @p_idCondGroup = :idCondGroup:, @p_idEntity = :idEntity:, @p_entityType = :entityType:, @p_proxyEntity = :proxyEntity:";
            const string PGSQL = "exec md_integration.prAddCondition(p_idCondGroup => :idCondGroup:, p_idEntity => :idEntity:, p_entityType => :entityType:, p_proxyEntity => :proxyEntity:);";
            var parameters = new QueryParameters
            {
                { "idCondGroup", DbType.Int32, idCondGroup },
                { "idEntity", DbType.Int32, idEntity },
                { "entityType", DbType.Int16, entityType },
                { "proxyEntity", DbType.String, proxyEntity }
            };
            db.ExecuteCommand(nameof(CED_AddCondition), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Link counterpart of CED_AddAttrDetermination: the document id with one link type id, the
        /// same pair that CED_DelLinkDetermination takes.
        /// </summary>
        public static void CED_AddLinkDetermination(this DbSession db, int idDocument, int idTypeLink)
        {
            const string MSSQL = "exec dbo.prAddLinkDetermination @p_idDocument = :idDocument:, @p_idTypeLink = :idTypeLink:";
            const string PGSQL = "exec md_integration.prAddLinkDetermination(p_idDocument => :idDocument:, p_idTypeLink => :idTypeLink:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument },
                { "idTypeLink", DbType.Int32, idTypeLink }
            };
            db.ExecuteCommand(nameof(CED_AddLinkDetermination), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The link type is named by three strings, the parent, the child and the link name, sent
        /// in that order after the document name.
        /// </summary>
        public static void CED_AddLinkDetermination_Names(this DbSession db, string documentName, string parentName, string childName, string linkName)
        {
            const string MSSQL = "exec dbo.prAddLinkDetermination_Names @p_documentName = :documentName:, @p_parentName = :parentName:, @p_childName = :childName:, @p_linkName = :linkName:";
            const string PGSQL = "exec md_integration.prAddLinkDetermination_Names(p_documentName => :documentName:, p_parentName => :parentName:, p_childName => :childName:, p_linkName => :linkName:);";
            var parameters = new QueryParameters
            {
                { "documentName", DbType.String, documentName },
                { "parentName", DbType.String, parentName },
                { "childName", DbType.String, childName },
                { "linkName", DbType.String, linkName }
            };
            db.ExecuteCommand(nameof(CED_AddLinkDetermination_Names), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Creates a use case of a proxy for a document. idParent, both translator ids and
        /// idCondGroup are nullable ints passed as they are, and extensions is a single string.
        /// </summary>
        public static int CED_NewProxyUseCase(this DbSession db, int idProxy, int idDocument, int? idParent, string description, int? idInTranslator, int? idOutTranslator, string extensions, int? idCondGroup)
        {
            const string MSSQL = "exec dbo.prNewProxyUseCase @p_idProxy = :idProxy:, @p_idDocument = :idDocument:, @p_idParent = :idParent:, @p_description = :description:, @p_idInTranslator = :idInTranslator:, @p_idOutTranslator = :idOutTranslator:, @p_extensions = :extensions:, @p_idCondGroup = :idCondGroup:, @p_result = :pResult: out";
            const string PGSQL = "exec md_integration.prNewProxyUseCase(p_idProxy => :idProxy:, p_idDocument => :idDocument:, p_idParent => :idParent:, p_description => :description:, p_idInTranslator => :idInTranslator:, p_idOutTranslator => :idOutTranslator:, p_extensions => :extensions:, p_idCondGroup => :idCondGroup:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "idProxy", DbType.Int32, idProxy },
                { "idDocument", DbType.Int32, idDocument },
                { "idParent", DbType.Int32, idParent },
                { "description", DbType.String, description },
                { "idInTranslator", DbType.Int32, idInTranslator },
                { "idOutTranslator", DbType.Int32, idOutTranslator },
                { "extensions", DbType.String, extensions },
                { "idCondGroup", DbType.Int32, idCondGroup },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The id read here is the one CED_UpdateProxyUseCase, CED_DelProxyUseCase,
            // CVI_SetProxyUseCaseRule and CVI_GetProxyUseCaseRules take to find this use case
            // again.
            return db.ExecuteCommand(nameof(CED_NewProxyUseCase), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes only the group id; CED_DelConditionGroup takes the same single id but calls a
        /// different procedure, so the two are not interchangeable.
        /// </summary>
        public static void CED_ClearConditionGroup(this DbSession db, int idCondGroup)
        {
            const string MSSQL = "exec dbo.prClearConditionGroup @p_idCondGroup = :idCondGroup:";
            const string PGSQL = "exec md_integration.prClearConditionGroup(p_idCondGroup => :idCondGroup:);";
            var parameters = new QueryParameters
            {
                { "idCondGroup", DbType.Int32, idCondGroup }
            };
            db.ExecuteCommand(nameof(CED_ClearConditionGroup), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Removes the determination that CED_AddAttrDetermination adds, matched by the same
        /// document and attribute type ids.
        /// </summary>
        public static void CED_DelAttrDetermination(this DbSession db, int idDocument, int idTypeAttr)
        {
            const string MSSQL = "exec dbo.prDelAttrDetermination @p_idDocument = :idDocument:, @p_idTypeAttr = :idTypeAttr:";
            const string PGSQL = "exec md_integration.prDelAttrDetermination(p_idDocument => :idDocument:, p_idTypeAttr => :idTypeAttr:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument },
                { "idTypeAttr", DbType.Int32, idTypeAttr }
            };
            db.ExecuteCommand(nameof(CED_DelAttrDetermination), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes the group by an id from CED_CreateConditionGroup; what becomes of proxies and
        /// use cases still holding it is left to the procedure.
        /// </summary>
        public static void CED_DelConditionGroup(this DbSession db, int idCondGroup)
        {
            const string MSSQL = "exec dbo.prDelConditionGroup @p_idCondGroup = :idCondGroup:";
            const string PGSQL = "exec md_integration.prDelConditionGroup(p_idCondGroup => :idCondGroup:);";
            var parameters = new QueryParameters
            {
                { "idCondGroup", DbType.Int32, idCondGroup }
            };
            db.ExecuteCommand(nameof(CED_DelConditionGroup), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Removes a condition by group, entity id and entity type, the values given to
        /// CED_AddCondition; proxyEntity is not sent.
        /// </summary>
        public static void CED_DropCondition(this DbSession db, int idCondGroup, int idEntity, short entityType)
        {
            const string MSSQL = "exec dbo.prDropCondition @p_idCondGroup = :idCondGroup:, @p_idEntity = :idEntity:, @p_entityType = :entityType:";
            const string PGSQL = "exec md_integration.prDropCondition(p_idCondGroup => :idCondGroup:, p_idEntity => :idEntity:, p_entityType => :entityType:);";
            var parameters = new QueryParameters
            {
                { "idCondGroup", DbType.Int32, idCondGroup },
                { "idEntity", DbType.Int32, idEntity },
                { "entityType", DbType.Int16, entityType }
            };
            db.ExecuteCommand(nameof(CED_DropCondition), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Reverses CED_AddLinkDetermination using the same document id and link type id.
        /// </summary>
        public static void CED_DelLinkDetermination(this DbSession db, int idDocument, int idTypeLink)
        {
            const string MSSQL = "exec dbo.prDelLinkDetermination @p_idDocument = :idDocument:, @p_idTypeLink = :idTypeLink:";
            const string PGSQL = "exec md_integration.prDelLinkDetermination(p_idDocument => :idDocument:, p_idTypeLink => :idTypeLink:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument },
                { "idTypeLink", DbType.Int32, idTypeLink }
            };
            db.ExecuteCommand(nameof(CED_DelLinkDetermination), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes a proxy by the id CED_NewProxy returned; translators and use cases created with
        /// that idProxy are left to the procedure.
        /// </summary>
        public static void CED_DelProxy(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDelProxy @p_id = :id:";
            const string PGSQL = "exec md_integration.prDelProxy(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_DelProxy), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes one translator by id; a use case may still name that id as idInTranslator or
        /// idOutTranslator, and CED_UpdateProxyUseCase can change those.
        /// </summary>
        public static void CED_DelTranslator(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDelTranslator @p_id = :id:";
            const string PGSQL = "exec md_integration.prDelTranslator(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_DelTranslator), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes one use case by the id CED_NewProxyUseCase returned.
        /// </summary>
        public static void CED_DelProxyUseCase(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDelProxyUseCase @p_id = :id:";
            const string PGSQL = "exec md_integration.prDelProxyUseCase(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_DelProxyUseCase), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Returns rows typed DtoCVI_GetCondGroup for one group id; reading is left to the
        /// executor, and whatever the executor returns is returned.
        /// </summary>
        public static T CVI_GetCondGroup<T>(this DbSession db, int idCondGroup, Func<IDbQuery<DtoCVI_GetCondGroup>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCondGroup @p_idCondGroup = :idCondGroup:";
            const string PGSQL = "exec md_integration.prGetCondGroup(p_idCondGroup => :idCondGroup:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCondGroup", DbType.Int32, idCondGroup }
            };
            return executor(db.CreateQuery<DtoCVI_GetCondGroup>(nameof(CVI_GetCondGroup), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads the attributes added by the two attribute-determination methods for a document, as
        /// rows typed DtoCVI_GetDocDeterAttrs.
        /// </summary>
        public static T CVI_GetDocDeterAttrs<T>(this DbSession db, int idDocument, Func<IDbQuery<DtoCVI_GetDocDeterAttrs>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetDocDeterAttrs @p_idDocument = :idDocument:";
            const string PGSQL = "exec md_integration.prGetDocDeterAttrs(p_idDocument => :idDocument:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument }
            };
            return executor(db.CreateQuery<DtoCVI_GetDocDeterAttrs>(nameof(CVI_GetDocDeterAttrs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Unlike its attribute counterpart, the link reader is untyped, so the executor reads the
        /// columns by itself.
        /// </summary>
        public static T CVI_GetDocDeterLinks<T>(this DbSession db, int idDocument, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetDocDeterLinks @p_idDocument = :idDocument:";
            const string PGSQL = "exec md_integration.prGetDocDeterLinks(p_idDocument => :idDocument:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idDocument", DbType.Int32, idDocument }
            };
            return executor(db.CreateQuery(nameof(CVI_GetDocDeterLinks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Takes no filter: the parameter list is empty and the SQL Server text has no placeholder,
        /// while the PostgreSQL text still binds cr to :pCr:.
        /// </summary>
        public static T CVI_GetProxies<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetProxies>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProxies";
            const string PGSQL = "exec md_integration.prGetProxies(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetProxies>(nameof(CVI_GetProxies), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Returns the translators of one proxy as rows typed DtoCVI_GetProxyTranslators.
        /// </summary>
        public static T CVI_GetProxyTranslators<T>(this DbSession db, int idProxy, Func<IDbQuery<DtoCVI_GetProxyTranslators>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProxyTranslators @p_idProxy = :idProxy:";
            const string PGSQL = "exec md_integration.prGetProxyTranslators(p_idProxy => :idProxy:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idProxy", DbType.Int32, idProxy }
            };
            return executor(db.CreateQuery<DtoCVI_GetProxyTranslators>(nameof(CVI_GetProxyTranslators), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads, as untyped rows, the rules written by CVI_SetProxyUseCaseRule for one use case.
        /// </summary>
        public static T CVI_GetProxyUseCaseRules<T>(this DbSession db, int idProxyUseCase, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProxyUseCaseRules @p_idProxyUseCase = :idProxyUseCase:";
            const string PGSQL = "exec md_integration.prGetProxyUseCaseRules(p_idProxyUseCase => :idProxyUseCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idProxyUseCase", DbType.Int32, idProxyUseCase }
            };
            return executor(db.CreateQuery(nameof(CVI_GetProxyUseCaseRules), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Returns untyped rows for one translator id; the executor reads the columns itself.
        /// </summary>
        public static T CVI_GetTranslatorInfo<T>(this DbSession db, int idTranslator, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTranslatorInfo @p_idTranslator = :idTranslator:";
            const string PGSQL = "exec md_integration.prGetTranslatorInfo(p_idTranslator => :idTranslator:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idTranslator", DbType.Int32, idTranslator }
            };
            return executor(db.CreateQuery(nameof(CVI_GetTranslatorInfo), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// All three filters are nullable ints passed as they are, so a caller may leave any of
        /// them null; how a null affects the search is decided by the procedure.
        /// </summary>
        public static T CVI_GetUseCase<T>(this DbSession db, int? idProxy, int? idDocument, int? idParent, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUseCase @p_idProxy = :idProxy:, @p_idDocument = :idDocument:, @p_idParent = :idParent:";
            const string PGSQL = "exec md_integration.prGetUseCase(p_idProxy => :idProxy:, p_idDocument => :idDocument:, p_idParent => :idParent:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idProxy", DbType.Int32, idProxy },
                { "idDocument", DbType.Int32, idDocument },
                { "idParent", DbType.Int32, idParent }
            };
            return executor(db.CreateQuery(nameof(CVI_GetUseCase), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Looks a use case up by one extension string, passed with no trimming or change of case.
        /// </summary>
        public static T CVI_GetUseCaseByExt<T>(this DbSession db, string extension, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUseCaseByExt @p_extension = :extension:";
            const string PGSQL = "exec md_integration.prGetUseCaseByExt(p_extension => :extension:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "extension", DbType.String, extension }
            };
            return executor(db.CreateQuery(nameof(CVI_GetUseCaseByExt), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Returns untyped rows for one use case id, such as one from CED_NewProxyUseCase.
        /// </summary>
        public static T CVI_GetUseCaseInfo<T>(this DbSession db, int idUseCase, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUseCaseInfo @p_idUseCase = :idUseCase:";
            const string PGSQL = "exec md_integration.prGetUseCaseInfo(p_idUseCase => :idUseCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUseCase", DbType.Int32, idUseCase }
            };
            return executor(db.CreateQuery(nameof(CVI_GetUseCaseInfo), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Takes no input; its only parameter is the output pResult, which carries the new group's
        /// id back. A group made here is what CED_NewProxy, CED_AddCondition and the use case
        /// methods take as idCondGroup.
        /// </summary>
        public static int CED_CreateConditionGroup(this DbSession db)
        {
            const string MSSQL = "exec dbo.prCreateConditionGroup @p_result = :pResult: out";
            const string PGSQL = "exec md_integration.prCreateConditionGroup(p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_CreateConditionGroup), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Creates a proxy from a name, a module, a condition group id and binary content, and
        /// returns the new id through pResult. Here idCondGroup is a plain int, not nullable as in
        /// the use case methods, so a group id must always be given.
        /// </summary>
        public static int CED_NewProxy(this DbSession db, string name, string module, int idCondGroup, byte[] content)
        {
            const string MSSQL = "exec dbo.prNewProxy @p_name = :name:, @p_module = :module:, @p_idCondGroup = :idCondGroup:, @p_content = :content:, @p_result = :pResult: out";
            const string PGSQL = "exec md_integration.prNewProxy(p_name => :name:, p_module => :module:, p_idCondGroup => :idCondGroup:, p_content => :content:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "module", DbType.String, module },
                { "idCondGroup", DbType.Int32, idCondGroup },
                { "content", DbType.Binary, content },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewProxy), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Creates a translator under a proxy and returns its id. direction and language are 16-bit
        /// codes passed unchecked, and content is sent as Binary.
        /// </summary>
        public static int CED_NewTranslator(this DbSession db, int idProxy, string name, string description, short direction, short language, byte[] content)
        {
            const string MSSQL = "exec dbo.prNewTranslator @p_idProxy = :idProxy:, @p_name = :name:, @p_description = :description:, @p_direction = :direction:, @p_language = :language:, @p_content = :content:, @p_result = :pResult: out";
            const string PGSQL = "exec md_integration.prNewTranslator(p_idProxy => :idProxy:, p_name => :name:, p_description => :description:, p_direction => :direction:, p_language => :language:, p_content => :content:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "idProxy", DbType.Int32, idProxy },
                { "name", DbType.String, name },
                { "description", DbType.String, description },
                { "direction", DbType.Int16, direction },
                { "language", DbType.Int16, language },
                { "content", DbType.Binary, content },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewTranslator), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Writes one rule of a use case as eight Int32 values; despite the CVI_ prefix, it runs at
        /// once as a command and returns nothing. No value is range-checked here, so every code
        /// reaches the procedure as given.
        /// </summary>
        public static void CVI_SetProxyUseCaseRule(this DbSession db, int idProxyUseCase, int command, int getAttributes, int requestOfAttribute, int getStructure, int requestOfStructure, int getAltView, int requestOfAltView)
        {
            const string MSSQL = "exec dbo.prSetProxyUseCaseRule @p_idProxyUseCase = :idProxyUseCase:, @p_command = :command:, @p_getAttributes = :getAttributes:, @p_requestOfAttribute = :requestOfAttribute:, @p_getStructure = :getStructure:, @p_requestOfStructure = :requestOfStructure:, @p_getAltView = :getAltView:, @p_requestOfAltView = :requestOfAltView:";
            const string PGSQL = "exec md_integration.prSetProxyUseCaseRule(p_idProxyUseCase => :idProxyUseCase:, p_command => :command:, p_getAttributes => :getAttributes:, p_requestOfAttribute => :requestOfAttribute:, p_getStructure => :getStructure:, p_requestOfStructure => :requestOfStructure:, p_getAltView => :getAltView:, p_requestOfAltView => :requestOfAltView:);";
            var parameters = new QueryParameters
            {
                { "idProxyUseCase", DbType.Int32, idProxyUseCase },
                { "command", DbType.Int32, command },
                { "getAttributes", DbType.Int32, getAttributes },
                { "requestOfAttribute", DbType.Int32, requestOfAttribute },
                { "getStructure", DbType.Int32, getStructure },
                { "requestOfStructure", DbType.Int32, requestOfStructure },
                { "getAltView", DbType.Int32, getAltView },
                { "requestOfAltView", DbType.Int32, requestOfAltView }
            };
            db.ExecuteCommand(nameof(CVI_SetProxyUseCaseRule), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Every field goes in one call, including content and the 16-bit updateContent passed
        /// beside it. No parameter is optional, so a caller changing one field must still supply
        /// all the others.
        /// </summary>
        public static void CED_UpdateProxy(this DbSession db, int id, string name, string module, int idCondGroup, byte[] content, short updateContent)
        {
            const string MSSQL = "exec dbo.prUpdateProxy @p_id = :id:, @p_name = :name:, @p_module = :module:, @p_idCondGroup = :idCondGroup:, @p_content = :content:, @p_updateContent = :updateContent:";
            const string PGSQL = "exec md_integration.prUpdateProxy(p_id => :id:, p_name => :name:, p_module => :module:, p_idCondGroup => :idCondGroup:, p_content => :content:, p_updateContent => :updateContent:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "module", DbType.String, module },
                { "idCondGroup", DbType.Int32, idCondGroup },
                { "content", DbType.Binary, content },
                { "updateContent", DbType.Int16, updateContent }
            };
            db.ExecuteCommand(nameof(CED_UpdateProxy), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Same shape as CED_UpdateProxy but for a translator, with direction and language added;
        /// updateContent again travels next to content.
        /// </summary>
        public static void CED_UpdateTranslator(this DbSession db, int id, string name, string description, short direction, short language, byte[] content, short updateContent)
        {
            const string MSSQL = "exec dbo.prUpdateTranslator @p_id = :id:, @p_name = :name:, @p_description = :description:, @p_direction = :direction:, @p_language = :language:, @p_content = :content:, @p_updateContent = :updateContent:";
            const string PGSQL = "exec md_integration.prUpdateTranslator(p_id => :id:, p_name => :name:, p_description => :description:, p_direction => :direction:, p_language => :language:, p_content => :content:, p_updateContent => :updateContent:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "description", DbType.String, description },
                { "direction", DbType.Int16, direction },
                { "language", DbType.Int16, language },
                { "content", DbType.Binary, content },
                { "updateContent", DbType.Int16, updateContent }
            };
            db.ExecuteCommand(nameof(CED_UpdateTranslator), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Updates a use case by id; idProxy and idDocument are not among the arguments, so this
        /// call cannot change them.
        /// </summary>
        public static void CED_UpdateProxyUseCase(this DbSession db, int id, int? idParent, string description, int? idInTranslator, int? idOutTranslator, string extensions, int? idCondGroup)
        {
            const string MSSQL = "exec dbo.prUpdateProxyUseCase @p_id = :id:, @p_idParent = :idParent:, @p_description = :description:, @p_idInTranslator = :idInTranslator:, @p_idOutTranslator = :idOutTranslator:, @p_extensions = :extensions:, @p_idCondGroup = :idCondGroup:";
            const string PGSQL = "exec md_integration.prUpdateProxyUseCase(p_id => :id:, p_idParent => :idParent:, p_description => :description:, p_idInTranslator => :idInTranslator:, p_idOutTranslator => :idOutTranslator:, p_extensions => :extensions:, p_idCondGroup => :idCondGroup:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "idParent", DbType.Int32, idParent },
                { "description", DbType.String, description },
                { "idInTranslator", DbType.Int32, idInTranslator },
                { "idOutTranslator", DbType.Int32, idOutTranslator },
                { "extensions", DbType.String, extensions },
                { "idCondGroup", DbType.Int32, idCondGroup }
            };
            db.ExecuteCommand(nameof(CED_UpdateProxyUseCase), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Sets three Boolean abilities of a proxy at once; each is sent every time, so changing
        /// one means passing the current values of the other two.
        /// </summary>
        public static void CED_SetProxyAbility(this DbSession db, int proxyId, bool canCreate, bool canOpen, bool canRead)
        {
            const string MSSQL = "exec dbo.prSetProxyAbility @p_proxyId = :proxyId:, @p_canCreate = :canCreate:, @p_canOpen = :canOpen:, @p_canRead = :canRead:";
            const string PGSQL = "exec md_integration.prSetProxyAbility(p_proxyId => :proxyId:, p_canCreate => :canCreate:, p_canOpen => :canOpen:, p_canRead => :canRead:);";
            var parameters = new QueryParameters
            {
                { "proxyId", DbType.Int32, proxyId },
                { "canCreate", DbType.Boolean, canCreate },
                { "canOpen", DbType.Boolean, canOpen },
                { "canRead", DbType.Boolean, canRead }
            };
            db.ExecuteCommand(nameof(CED_SetProxyAbility), MSSQL, PGSQL, parameters);
        }
    }
}
