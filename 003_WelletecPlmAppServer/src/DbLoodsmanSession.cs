/*
 * Extension methods on DbSession that wrap stored procedures for alternate views, links between
 * objects, link attributes, the journal and per-object access rights. Each method builds a SQL
 * Server script and a PostgreSQL script that use the same :name: placeholders, and fills a
 * QueryParameters set keyed by those names. Commands run through ExecuteCommand, and any output
 * parameters are read back by name from its result. Methods that return rows only build an
 * IDbQuery and pass it to the caller's executor delegate, returning whatever that delegate
 * returns. Two methods go through audited variants, which also record the lock id and the entity
 * being written.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.AppServer.Audit;
    using Welletec.Plm.AppServer.Audit.Model.Common;
    using Welletec.Plm.DbAccess;

    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Asks the database where content for an alternate view revision of pSize bytes should go.
        /// The results come back through three out arguments rather than a return value: whether to
        /// store the content in the database, a service guid and a file storage guid.
        /// </summary>
        public static void PROC_GetAltViewContentLocation(
            this DbSession db,

            int pIdRevision,
            long pSize,
            int pLockId,

            out bool pSaveToDb,
            out Guid pNewServiceGuid,
            out Guid pNewFileStorageGuid)
        {
            // In the SQL Server script, the three results are marked "out" so they can be read
            // back after execution.
            var sqlServerScript = @"exec dbo.prGetAltViewContentLocation @p_inIdRevision = :pIdRevision:, @p_inSize = :pSize:, @p_inIdLock = :pLockId:, @p_biSaveToDb = :pSaveToDb: out, @p_uidNewServiceGuid = :pNewServiceGuid: out, @p_uidNewFileStorageGuid = :pNewFileStorageGuid: out";
            // The PostgreSQL call passes the three result slots as ordinary named arguments with
            // no "out" marker, yet they use the same placeholder names as the SQL Server script.
            var postgreSqlScript = @"exec dt_altviews.prGetAltViewContentLocation(p_inIdRevision          => :pIdRevision:,
                                               p_inSize                => :pSize:,
                                               p_inIdLock              => :pLockId:,
                                               p_biSaveToDb            => :pSaveToDb:,
                                               p_uidNewServiceGuid     => :pNewServiceGuid:,
                                               p_uidNewFileStorageGuid => :pNewFileStorageGuid:);";

            // Output entries carry only a direction and a type, with no value. Their names must
            // match both the script placeholders and the keys later given to GetOutputParameter.
            var parameters = new QueryParameters
            {
                { "pIdRevision", DbType.Int32, pIdRevision },
                { "pSize", DbType.Int64, pSize },
                { "pLockId", DbType.Int32, pLockId },
                { "pSaveToDb", ParameterDirection.Output, DbType.Boolean },
                { "pNewServiceGuid", ParameterDirection.Output, DbType.Guid },
                { "pNewFileStorageGuid", ParameterDirection.Output, DbType.Guid }
            };

            // ExecuteCommand is used rather than CreateQuery because this call returns scalars
            // through output parameters, not rows. The object it returns holds those values.
            var output = db.ExecuteCommand(
                "PROC_GetAltViewContentLocation",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            // Each out argument is assigned from the executed command by its parameter name. For
            // example, a "pSaveToDb" result of true ends up in pSaveToDb as a bool.
            pSaveToDb = output.GetOutputParameter<bool>("pSaveToDb");
            pNewServiceGuid = output.GetOutputParameter<Guid>("pNewServiceGuid");
            pNewFileStorageGuid = output.GetOutputParameter<Guid>("pNewFileStorageGuid");
        }

        /// <summary>
        /// Sets the marking pattern string for the alternate view pAltViewId. The procedure returns
        /// no outputs, so the result of ExecuteCommand is discarded.
        /// </summary>
        public static void PROC_SetAltViewMarkingBy(
            this DbSession db,

            int pAltViewId,
            string pStPattern)
        {
            // Both scripts bind the same two placeholders. The PostgreSQL procedure lives in the
            // dt_altviews schema rather than dbo.
            const string sqlServerScript = @"exec dbo.prSetAltViewMarkingBy @p_inIdAltView = :pAltViewId:, @p_stPattern = :pStPattern:";
            const string postgreSqlScript = @"exec dt_altviews.prsetaltviewmarkingby(p_inidaltview => :pAltViewId:, p_stpattern => :pStPattern:);";

            var parameters = new QueryParameters
            {
                { "pAltViewId", DbType.Int32, pAltViewId },
                { "pStPattern", DbType.String, pStPattern }
            };

            db.ExecuteCommand(
                "PROC_SetAltViewMarkingBy",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Builds the query for the alternate view tree of document pDocumentId. It does not read
        /// any rows itself. The caller's executor receives the typed IDbQuery and decides how to
        /// consume it, and its return value becomes this method's result.
        /// </summary>
        public static T PROC_GetAltViewTree<T>(
            this DbSession db,

            int pDocumentId,
            int pLockId,

            Func<IDbQuery<DtoPROC_GetAltViewTree>, T> executor)
        {
            var sqlServerScript = @"exec dbo.prGetAltViewTree @obj_id = :pDocumentId:, @lock_id = :pLockId:";
            // The PostgreSQL call has an extra cr argument bound to :pCr:, which the SQL Server
            // script lacks. No pCr entry is added to the parameters here.
            var postgreSqlScript = @"exec dt_altviews.prgetaltviewtree(p_obj_id => :pDocumentId:,
                                 p_lock_id => :pLockId:,
                                 cr => :pCr:);";

            // The lock id is passed through DbNull() while the document id is passed as is, so the
            // two values can reach the procedure differently.
            var parameters = new QueryParameters
            {
                { "pDocumentId", DbType.Int32, pDocumentId },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            // CreateQuery is typed with DtoPROC_GetAltViewTree, so the executor works with rows of
            // that shape.
            var query = db.CreateQuery<DtoPROC_GetAltViewTree>(
                "PROC_GetAltViewTree",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            return executor(query);
        }

        /// <summary>
        /// Builds the query for information about one alternate view, identified by pRevisionId,
        /// which is bound to the procedure's altview_id argument. Reading the rows is left to the
        /// executor.
        /// </summary>
        public static T PROC_GetAltViewInfoById<T>(
            this DbSession db,

            int pRevisionId,
            int pLockId,

            Func<IDbQuery<DtoPROC_GetAltViewInfoById>, T> executor)
        {
            var sqlServerScript = @"exec dbo.prGetAltViewInfoById @altview_id = :pRevisionId:, @lock_id = :pLockId:";
            var postgreSqlScript = @"exec dt_altviews.prGetAltViewInfoById(p_altview_id => :pRevisionId:,
                                        p_lock_id => :pLockId:,
                                        cr => :pCr:);";

            // Same parameter shape as the tree query: a plain id, plus the lock id passed through
            // DbNull().
            var parameters = new QueryParameters
            {
                { "pRevisionId", DbType.Int32, pRevisionId },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_GetAltViewInfoById>(
                "PROC_GetAltViewInfoById",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            return executor(query);
        }

        /// <summary>
        /// Builds the query for the content of one alternate view. Like the info query, it binds
        /// pRevisionId to altview_id and leaves the reading to the executor.
        /// </summary>
        public static T PROC_GetAltViewContentById<T>(
            this DbSession db,

            int pRevisionId,
            int pLockId,

            Func<IDbQuery<DtoPROC_GetAltViewContentById>, T> executor)
        {
            var sqlServerScript = @"exec dbo.prGetAltViewContentById @altview_id = :pRevisionId:, @lock_id = :pLockId:";
            var postgreSqlScript = @"exec dt_altviews.prGetAltViewContentById(p_altview_id => :pRevisionId:,
                                          p_lock_id => :pLockId:,
                                          cr => :pCr:);";

            // The trailing comma after the last entry is allowed in a C# collection initializer
            // and adds no extra parameter.
            var parameters = new QueryParameters
            {
                { "pRevisionId", DbType.Int32, pRevisionId },
                { "pLockId", DbType.Int32, pLockId.DbNull() },
            };

            var query = db.CreateQuery<DtoPROC_GetAltViewContentById>(
                "PROC_GetAltViewContentById",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            return executor(query);
        }

        /// <summary>
        /// Drops one alternate view of document pIdDocument. Unlike the other query builders, it
        /// runs the query through the audited path, so the audit layer sees the call as well. The
        /// executor's result is still what this method returns.
        /// </summary>
        public static T PROC_DropAltView<T>(
            this DbSession db,

            int pIdDocument,
            int pAltViewId,
            int pLockId,

            Func<IDbQuery<DtoPROC_DropAltView>, T> executor,
            QueryAuditOptions auditOptions = null)
        {
            // The two dialects call procedures with different names: prDropAltView on SQL Server
            // and prdelaltview in dt_altviews on PostgreSQL. Only the PostgreSQL call carries the
            // cr argument.
            const string sqlServerScript = @"exec dbo.prDropAltView @obj_id = :pIdDocument:, @lock_id = :pLockId:, @altview_id = :pAltViewId:";
            const string postgreSqlScript = @"exec dt_altviews.prdelaltview(obj_id => :pIdDocument:,
                             lock_id => :pLockId:,
                             altview_id => :pAltViewId:,
                             cr => :pCr:);";

            // Here the alternate view id goes through DbNull() as well as the lock id, while the
            // document id is passed unchanged.
            var parameters = new QueryParameters
            {
                { "pIdDocument", DbType.Int32, pIdDocument },
                { "pAltViewId", DbType.Int32, pAltViewId.DbNull() },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_DropAltView>(
                "PROC_DropAltView",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            // ExecuteQueryWithAudit gets the query, the executor and the optional auditOptions,
            // which may be null when the caller omits them. The mapping lambda records pLockId and
            // marks pIdDocument as written, so the audit entry names the document rather than the
            // dropped view.
            return db.ExecuteQueryWithAudit(query, executor, auditOptions, m => m
                .MapLockId(pLockId)
                .MapKey(EntityAccessType.Write, pIdDocument));
        }

        /// <summary>
        /// Builds a query with no arguments for the locked alternate views. It uses the untyped
        /// IDbQuery, so the executor reads the rows without a DTO type.
        /// </summary>
        public static T PROC_GetLockedViews<T>(
            this DbSession db,
            Func<IDbQuery, T> executor)
        {
            var sqlServerScript = @"exec dbo.prGetLockedViews";
            var postgreSqlScript = @"exec dt_altviews.prgetlockedviews(cr => :pCr:);";

            // The parameter set is empty. The only placeholder, :pCr:, appears in the PostgreSQL
            // script alone.
            var parameters = new QueryParameters();
            var query = db.CreateQuery(
                "PROC_GetLockedViews",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            return executor(query);
        }

        /// <summary>
        /// Creates a link between a parent and a child, both identified by type, product and
        /// version strings. It returns the new link id that the procedure writes to its output
        /// parameter.
        /// </summary>
        public static int PROC_LinkObject(
            this DbSession db,

            string pParentType,
            string pParentProduct,
            string pParentVersion,
            string pChildType,
            string pChildProduct,
            string pChildVersion,
            string pLinkType,
            double pMinQuantity,
            double pMaxQuantity,
            string pIdUnit,
            string pIdMeasure,
            int pCheckRules,
            int pLockId)
        {
            // The SQL Server script marks @idlink as "output". The link type is bound to @link
            // here but to link_name in the PostgreSQL call.
            const string sqlServerScript = @"exec dbo.prLinkObject
    @parent_type=:pParentType:, @parent_product=:pParentProduct:, @parent_version=:pParentVersion:,
    @child_type=:pChildType:, @child_product=:pChildProduct:, @child_version=:pChildVersion:,
    @link=:pLinkType:,
    @minquantity=:pMinQuantity:, @maxquantity=:pMaxQuantity:,
    @unit=:pIdUnit:, @measure=:pIdMeasure:, @check_rules = :pCheckRules:,
    @lock_id=:pLockId:, @idlink=:pIdLink: output";
            // Measure comes before unit, and lock_id before check_rules, unlike in the SQL Server
            // script. Since each placeholder is named, only the names need to agree.
            const string postgreSqlScript = @"exec dt_links.prlinkobject(parent_type => :pParentType:,
                          parent_product => :pParentProduct:,
                          parent_version => :pParentVersion:,
                          child_type => :pChildType:,
                          child_product => :pChildProduct:,
                          child_version => :pChildVersion:,
                          link_name => :pLinkType:,
                          minquantity => :pMinQuantity:,
                          maxquantity => :pMaxQuantity:,
                          measure => :pIdMeasure:,
                          unit => :pIdUnit:,
                          lock_id => :pLockId:,
                          check_rules => :pCheckRules:,
                          idlink => :pIdLink:);";
            // The unit, measure and lock id go through DbNull(); the identifying strings and
            // quantities are passed unchanged. pIdLink is output only and has no input value.
            var parameters = new QueryParameters
            {
                { "pParentType", DbType.String, pParentType },
                { "pParentProduct", DbType.String, pParentProduct },
                { "pParentVersion", DbType.String, pParentVersion },
                { "pChildType", DbType.String, pChildType },
                { "pChildProduct", DbType.String, pChildProduct },
                { "pChildVersion", DbType.String, pChildVersion },
                { "pLinkType", DbType.String, pLinkType },
                { "pMinQuantity", DbType.Double, pMinQuantity },
                { "pMaxQuantity", DbType.Double, pMaxQuantity },
                { "pIdUnit", DbType.String, pIdUnit.DbNull() },
                { "pIdMeasure", DbType.String, pIdMeasure.DbNull() },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() },
                { "pIdLink", ParameterDirection.Output, DbType.Int32 }
            };

            var output = db.ExecuteCommand(
                "PROC_LinkObject",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            // The method's result is the pIdLink output read as an int, for example 42 if the
            // procedure assigned link 42.
            return output.GetOutputParameter<int>("pIdLink");
        }

        /// <summary>
        /// Like PROC_LinkObject, but it also passes the numeric parent and child object ids
        /// alongside the type, product and version strings, and calls prNewLinks. It returns the
        /// created link id from the pIdLink output.
        /// </summary>
        public static int PROC_NewLink(
            this DbSession db,

            int pParentObjId,
            string pParentType,
            string pParentProduct,
            string pParentVersion,
            int pChildObjId,
            string pChildType,
            string pChildProduct,
            string pChildVersion,
            string pLinkType,
            double pMinQuantity,
            double pMaxQuantity,
            string pIdUnit,
            string pIdMeasure,
            int pCheckRules,
            int pLockId)
        {
            const string sqlServerScript = @"exec dbo.prNewLinks 
    @p_obj_id = :pParentObjId:,
    @parent_type = :pParentType:,
    @parent_product = :pParentProduct:, 
    @parent_version = :pParentVersion:,
    @c_obj_id = :pChildObjId:,
    @child_type = :pChildType:, 
    @child_product = :pChildProduct:, 
    @child_version = :pChildVersion:,
    @link = :pLinkType:,
    @minquantity = :pMinQuantity:, 
    @maxquantity = :pMaxQuantity:,
    @measure = :pIdMeasure:,
    @unit = :pIdUnit:,
    @check_rules = :pCheckRules:,
    @lock_id = :pLockId:,
    @idlink = :pIdLink: output";
            // The PostgreSQL call is prnewlinks in dt_links. It binds p_obj_id and c_obj_id to the
            // same placeholders as the SQL Server script.
            const string postgreSqlScript = @"exec dt_links.prnewlinks(p_obj_id => :pParentObjId:,
                        parent_type => :pParentType:,
                        parent_product => :pParentProduct:,
                        parent_version => :pParentVersion:,
                        c_obj_id => :pChildObjId:,
                        child_type => :pChildType:,
                        child_product => :pChildProduct:,
                        child_version => :pChildVersion:,
                        link_name => :pLinkType:,
                        minquantity => :pMinQuantity:,
                        maxquantity => :pMaxQuantity:,
                        measure => :pIdMeasure:,
                        unit => :pIdUnit:,
                        lock_id => :pLockId:,
                        check_rules => :pCheckRules:,
                        idlink => :pIdLink:);";

            // The parameter set is the same as PROC_LinkObject's, plus the two Int32 object ids.
            var parameters = new QueryParameters
            {
                { "pParentObjId", DbType.Int32, pParentObjId },
                { "pParentType", DbType.String, pParentType },
                { "pParentProduct", DbType.String, pParentProduct },
                { "pParentVersion", DbType.String, pParentVersion },
                { "pChildObjId",    DbType.Int32, pChildObjId },
                { "pChildType", DbType.String, pChildType },
                { "pChildProduct", DbType.String, pChildProduct },
                { "pChildVersion", DbType.String, pChildVersion },
                { "pLinkType", DbType.String, pLinkType },
                { "pMinQuantity", DbType.Double, pMinQuantity },
                { "pMaxQuantity", DbType.Double, pMaxQuantity },
                { "pIdUnit", DbType.String, pIdUnit.DbNull() },
                { "pIdMeasure", DbType.String, pIdMeasure.DbNull() },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() },
                { "pIdLink", ParameterDirection.Output, DbType.Int32 }
            };

            var output = db.ExecuteCommand(
                "PROC_NewLink",
                sqlServerScript,
                postgreSqlScript,
                parameters);

            // Reads the new link id from the output parameter after the command has run.
            return output.GetOutputParameter<int>("pIdLink");
        }

        /// <summary>
        /// Changes the quantity range, unit, measure and rule checking of the existing link
        /// pIdLink. The link's ends are not passed, so they cannot change through this call.
        /// </summary>
        public static void PROC_UpdateLink(
            this DbSession db,

            int pIdLink,
            double pMinQuantity,
            double pMaxQuantity,
            string pIdUnit,
            string pIdMeasure,
            int pCheckRules,
            int pLockId)
        {
            const string sqlServerScript = @"exec dbo.prUpdateLink
     @idlink=:pIdLink:,
     @minquantity=:pMinQuantity:, @maxquantity=:pMaxQuantity:,
     @unit=:pIdUnit:, @measure=:pIdMeasure:,
     @check_rules = :pCheckRules:,
     @lock_id=:pLockId:";
            const string postgreSqlScript = @"exec dt_links.prupdatelink(idlink => :pIdLink:,
                          minquantity => :pMinQuantity:,
                          maxquantity => :pMaxQuantity:,
                          measure => :pIdMeasure:,
                          unit => :pIdUnit:,
                          lock_id => :pLockId:,
                          check_rules => :pCheckRules:);";

            // As in the link creation methods, the unit, measure and lock id pass through
            // DbNull(), and the quantities are sent as Double.
            var parameters = new QueryParameters
            {
                { "pIdLink", DbType.Int32, pIdLink },
                { "pMinQuantity", DbType.Double, pMinQuantity },
                { "pMaxQuantity", DbType.Double, pMaxQuantity },
                { "pIdUnit", DbType.String, pIdUnit.DbNull() },
                { "pIdMeasure", DbType.String, pIdMeasure.DbNull() },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(
                "PROC_UpdateLink",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Deletes link pIdLink, with the rule check flag and the lock id. Nothing is returned.
        /// </summary>
        public static void PROC_DelLink(
            this DbSession db,

            int pIdLink,
            int pCheckRules,
            int pLockId)
        {
            const string sqlServerScript = @"exec dbo.prDelLink 
    @idlink=:pIdLink:, @check_rules = :pCheckRules:, @lock_id=:pLockId:";
            const string postgreSqlScript = @"exec dt_links.prdellink(idlink  => :pIdLink:,
                          lock_id => :pLockId:,
                          check_rules => :pCheckRules:);";

            // Only the lock id goes through DbNull(); the link id and the check flag are passed as
            // given.
            var parameters = new QueryParameters
            {
                { "pIdLink", DbType.Int32, pIdLink },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(
                "PROC_DelLink",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Adds an attribute value to link pIdLink. The value is given both as text (pAttrValue)
        /// and as bytes (pImageValue), together with a flag telling whether the binary value is
        /// Unicode.
        /// </summary>
        public static void PROC_AddLinkAttrValue(
            this DbSession db,

            int pIdLink,
            string pAttribute,
            string pAttrValue,
            byte[] pImageValue,
            bool pIsUnicodeBlob,
            string pIdUnit,
            string pGuid,
            int pCheckRules,
            int pLockId)
        {
            // Both scripts pass the text and binary values side by side, and the procedure
            // receives both in the same call.
            const string sqlServerScript = @"exec dbo.prAddLinkAttrValue
        @idlink = :pIdLink:,
        @attribute = :pAttribute:,
        @attr_value = :pAttrValue:,
        @image_value = :pImageValue:,
        @p_biIsUnicode = :pIsUnicodeBlob:,
        @idunit = :pIdUnit:,
        @guid = :pGuid:,
        @check_rules = :pCheckRules:,
        @lock_id = :pLockId:";
            const string postgreSqlScript = @"exec dt_attributes.praddlinkattrvalue(
        idlink => :pIdLink:,
        sattribute => :pAttribute:,
        sattr_value => :pAttrValue:,
        image_value => :pImageValue:,
        p_biIsUnicode => :pIsUnicodeBlob:,
        idunit => :pIdUnit:,
        guid => :pGuid:,
        lock_id => :pLockId:,
        check_rules => :pCheckRules:);";

            // pImageValue is bound as DbType.Binary without going through DbNull(), so a null
            // array is handed on unchanged. pGuid is bound as a string, not as DbType.Guid.
            var parameters = new QueryParameters
            {
                { "pIdLink", DbType.Int32, pIdLink },
                { "pAttribute", DbType.String, pAttribute },
                { "pAttrValue", DbType.String, pAttrValue },
                { "pImageValue", DbType.Binary, pImageValue },
                { "pIsUnicodeBlob", DbType.Boolean, pIsUnicodeBlob },
                { "pIdUnit", DbType.String, pIdUnit.DbNull() },
                { "pGuid", DbType.String, pGuid },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(
                "PROC_AddLinkAttrValue",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Sets the display value of the named blob attribute on link pIdLink. The call goes
        /// through the audited command path instead of the plain ExecuteCommand.
        /// </summary>
        public static void PROC_SetLinkAttributeDisplayValue(
            this DbSession db,

            int pIdLink,
            string pAttrName,
            string pAttrDisplayName,
            int pLockId,
            QueryAuditOptions auditOptions = null)
        {
            // The procedure name contains "Blob" in both dialects, while the method name does not.
            const string sqlServerScript = @"exec dbo.prSetLinkBlobAttributeDisplayValue @p_inIdLink = :pIdLink:, @p_stAttrName = :pAttrName:, @p_stAttrDisplayName = :pAttrDisplayName:, @p_inIdLock = :pLockId:";
            const string postgreSqlScript = @"exec dt_attributes.prSetLinkBlobAttributeDisplayValue(p_inIdLink => :pIdLink:, p_stAttrName => :pAttrName:, p_stAttrDisplayName => :pAttrDisplayName:, p_inIdLock => :pLockId:);";

            var parameters = new QueryParameters
            {
                { "pIdLink", DbType.Int32, pIdLink },
                { "pAttrName", DbType.String, pAttrName },
                { "pAttrDisplayName", DbType.String, pAttrDisplayName },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            // The audit mapping records pLockId and marks pIdLink as a link being written.
            // auditOptions defaults to null when the caller omits it.
            db.ExecuteCommandWithAudit(
                "PROC_SetLinkAttributeDisplayValue",
                sqlServerScript,
                postgreSqlScript,
                parameters,
                auditOptions,
                m => m.MapLockId(pLockId).MapLink(EntityAccessType.Write, pIdLink));
        }

        public static void PROC_DelLinkAttrValue(
            this DbSession db,

            int pIdLink,
            string pAttribute,
            int pCheckRules,
            int pLockId)
        {
            const string sqlServerScript = @"exec dbo.prDelLinkAttrValue @idlink=:pIdLink:, @attribute=:pAttribute:, @check_rules = :pCheckRules:, @lock_id=:pLockId:";
            const string postgreSqlScript = @"exec dt_attributes.prdellinkattrvalue(idlink => :pIdLink:,
                                     sattribute => :pAttribute:,
                                     lock_id => :pLockId:,
                                     check_rules => :pCheckRules:);";

            var parameters = new QueryParameters
            {
                { "pIdLink", DbType.Int32, pIdLink },
                { "pAttribute", DbType.String, pAttribute },
                { "pCheckRules", DbType.Int32, pCheckRules },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(
                "PROC_DelLinkAttrValue",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Writes a journal entry for the object named pObject, with version id pIdVersion,
        /// operation code pOpCode and free text comments.
        /// </summary>
        public static void PROC_WriteLog(
            this DbSession db,

            string pObject,
            int pIdVersion,
            short pOpCode,
            string pComments)
        {
            const string sqlServerScript = @"exec dbo.prWriteLog @sobject = :pObject:, @obj_id=:pIdVersion:, @op_code=:pOpCode:, @comments=:pComments:";
            // The PostgreSQL arguments are listed in a different order from the SQL Server ones.
            // Binding is by placeholder name, so this order has no effect.
            const string postgreSqlScript = @"exec dt_journal.prwritelog(sobject => :pObject:,
                          comments => :pComments:,
                          op_code => :pOpCode:,
                          obj_id => :pIdVersion:);";

            // pOpCode is sent as Int16 to match its short type. pObject goes through DbNull(),
            // while pComments is passed as given.
            var parameters = new QueryParameters
            {
                { "pObject", DbType.String, pObject.DbNull() },
                { "pIdVersion", DbType.Int32, pIdVersion },
                { "pOpCode", DbType.Int16, pOpCode },
                { "pComments", DbType.String, pComments }
            };

            db.ExecuteCommand(
                "PROC_WriteLog",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        public static void PROC_GrantRightsForObject(
            this DbSession db,

            int pVersionId,
            int pUserId,
            int pPrivileges)
        {
            const string sqlServerScript = @"exec dbo.prGrantRightsForObject 
    @ID=:pVersionId:, @USER_ID=:pUserId:, @PRIVILEGES=:pPrivileges:";
            const string postgreSqlScript = @"exec dt_access.prgrantrightsforobject(p_inidversion => :pVersionId:,
                                     p_iniduser => :pUserId:,
                                     p_inprivileges => :pPrivileges:);";

            var parameters = new QueryParameters
            {
                { "pVersionId", DbType.Int32, pVersionId },
                { "pUserId", DbType.Int32, pUserId },
                { "pPrivileges", DbType.Int32, pPrivileges }
            };

            db.ExecuteCommand(
                "PROC_GrantRightsForObject",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Revokes the rights of user pUserId on version pVersionId. It takes no privilege value.
        /// </summary>
        public static void PROC_RevokeRightsForObject(
            this DbSession db,

            int pVersionId,
            int pUserId)
        {
            const string sqlServerScript = @"exec dbo.prRevokeRightsForObject 
    @ID=:pVersionId:, @USER_ID=:pUserId:";
            const string postgreSqlScript = @"exec dt_access.prrevokerightsforobject(p_inidversion => :pVersionId:,
                                      p_iniduser => :pUserId:);";

            var parameters = new QueryParameters
            {
                { "pVersionId", DbType.Int32, pVersionId },
                { "pUserId", DbType.Int32, pUserId }
            };

            db.ExecuteCommand(
                "PROC_RevokeRightsForObject",
                sqlServerScript,
                postgreSqlScript,
                parameters);
        }

        /// <summary>
        /// Grants privileges on a version to role pRoleId. The procedure names use "Roles"
        /// (prGrantRolesRightsForObject, prgrantrolesrightsforobject), while the method name uses
        /// "Role".
        /// </summary>
        public static void PROC_GrantRoleRightsForObject(
            this DbSession db,

            int pVersionId,
            int pRoleId,
            int pPrivileges)
        {
            const string sqlServerScript = @"exec dbo.prGrantRolesRightsForObject
    @ID=:pVersionId:, @Role_ID=:pRoleId:, @PRIVILEGES=:pPrivileges:";
            const string postgreSqlScript = @"exec dt_access.prgrantrolesrightsforobject(p_inidversion => :pVersionId:,
                                          p_inidrole => :pRoleId:,
                                          p_inprivileges => :pPrivileges:);";

            // Role grants use the same three Int32 values as user grants, with the role id in
            // place of the user id.
            var parameters = new QueryParameters
            {
                { "pVersionId", DbType.Int32, pVersionId },
                { "pRoleId", DbType.Int32, pRoleId },
                { "pPrivileges", DbType.Int32, pPrivileges }
            };

            db.ExecuteCommand(
                "PROC_GrantRoleRightsForObject",
                sqlServerScript,
                postgreSqlScript,
                 parameters);
        }
    }
}
