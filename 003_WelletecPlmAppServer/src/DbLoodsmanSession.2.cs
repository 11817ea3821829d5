using System;
using System.Data;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer;

internal static partial class DbLoodsmanSession
{
    /// <summary>
    /// Sets how an alternative view is marked from a pattern. The SQL Server and PostgreSQL texts
    /// must bind the same placeholders, because one QueryParameters set serves both dialects.
    /// </summary>
    public static void PROC_SetAltViewMarkingBy(this DbSession db,
        int pAltViewId,
        string pStPattern)
    {
        // Every placeholder written as :name: must have an entry of the same name in queryParams.
        // Renaming one side without the other leaves a placeholder unbound.
        const string sqlServer = "exec dbo.prSetAltViewMarkingBy" +
            " @p_inIdAltView = :pAltViewId:" +
            ", @p_stPattern = :pStPattern:";
        const string postgre = "exec dt_altviews.prsetaltviewmarkingby(" +
            "p_inidaltview => :pAltViewId:" +
            ", p_stpattern => :pStPattern:);";

        var queryParams = new QueryParameters
        {
            { "pAltViewId", DbType.Int32, pAltViewId },
            { "pStPattern", DbType.String, pStPattern }
        };
        db.ExecuteCommand(nameof(PROC_SetAltViewMarkingBy), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Returns the tree of alternative views for a document. The caller's executor decides how the
    /// rows are read and what is returned.
    /// </summary>
    public static TResult PROC_GetAltViewTree<TResult>(this DbSession db,
        int pDocumentId,
        int pLockId,
        Func<IDbQuery<DtoPROC_GetAltViewTree>, TResult> executor)
    {
        const string sqlServer = "exec dbo.prGetAltViewTree" +
            " @obj_id = :pDocumentId:" +
            ", @lock_id = :pLockId:";
        // Arguments are bound by name (=> here, @name = on SQL Server), so their order may differ
        // between the two dialects. Each name must match the procedure's own parameter name.
        const string postgre = "exec dt_altviews.prgetaltviewtree(" +
            "p_obj_id => :pDocumentId:," +
            "\r\n                                 p_lock_id => :pLockId:," +
            "\r\n                                 cr => :pCr:);";

        var queryParams = new QueryParameters
        {
            { "pDocumentId", DbType.Int32, pDocumentId },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        var query = db.CreateQuery<DtoPROC_GetAltViewTree>(nameof(PROC_GetAltViewTree), sqlServer, postgre, queryParams);
        return executor(query);
    }

    /// <summary>
    /// Reads header information for one alternative view. The parameter is named pRevisionId, but
    /// it binds to the procedure's altview id argument on both servers.
    /// </summary>
    public static TResult PROC_GetAltViewInfoById<TResult>(this DbSession db,
        int pRevisionId,
        int pLockId,
        Func<IDbQuery<DtoPROC_GetAltViewInfoById>, TResult> executor)
    {
        const string sqlServer = "exec dbo.prGetAltViewInfoById" +
            " @altview_id = :pRevisionId:" +
            ", @lock_id = :pLockId:";
        // Unquoted identifiers in PostgreSQL fold to lower case, so this mixed-case name resolves
        // to the same function as an all-lower-case spelling.
        const string postgre = "exec dt_altviews.prGetAltViewInfoById(" +
            "p_altview_id => :pRevisionId:," +
            "\r\n                                        p_lock_id => :pLockId:," +
            "\r\n                                        cr => :pCr:);";

        var queryParams = new QueryParameters
        {
            { "pRevisionId", DbType.Int32, pRevisionId },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        var query = db.CreateQuery<DtoPROC_GetAltViewInfoById>(nameof(PROC_GetAltViewInfoById), sqlServer, postgre, queryParams);
        return executor(query);
    }

    /// <summary>
    /// Reads the content of one alternative view, with the same identifier and lock binding as
    /// PROC_GetAltViewInfoById.
    /// </summary>
    public static TResult PROC_GetAltViewContentById<TResult>(this DbSession db,
        int pRevisionId,
        int pLockId,
        Func<IDbQuery<DtoPROC_GetAltViewContentById>, TResult> executor)
    {
        const string sqlServer = "exec dbo.prGetAltViewContentById" +
            " @altview_id = :pRevisionId:" +
            ", @lock_id = :pLockId:";
        const string postgre = "exec dt_altviews.prGetAltViewContentById(" +
            "p_altview_id => :pRevisionId:" +
            ",\r\n                                          p_lock_id => :pLockId:," +
            "\r\n                                          cr => :pCr:);";

        var queryParams = new QueryParameters
        {
            { "pRevisionId", DbType.Int32, pRevisionId },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        var query = db.CreateQuery<DtoPROC_GetAltViewContentById>(nameof(PROC_GetAltViewContentById), sqlServer, postgre, queryParams);
        return executor(query);
    }

    /// <summary>
    /// Deletes an alternative view and audits the call. auditOptions defaults to null, and the
    /// audit helper receives it as given.
    /// </summary>
    public static TResult PROC_DropAltView<TResult>(this DbSession db,
        int pIdDocument,
        int pAltViewId,
        int pLockId,
        Func<IDbQuery<DtoPROC_DropAltView>, TResult> executor,
        QueryAuditOptions auditOptions = null)
    {
        const string sqlServer = "exec dbo.prDropAltView" +
            " @obj_id = :pIdDocument:" +
            ", @lock_id = :pLockId:" +
            ", @altview_id = :pAltViewId:";
        // The PostgreSQL function is named prdelaltview while the SQL Server procedure is
        // prDropAltView. Its argument names also lack the p_ prefix used by the other alt-view
        // functions.
        const string postgre = "exec dt_altviews.prdelaltview(" +
            "obj_id => :pIdDocument:," +
            "\r\n                             lock_id => :pLockId:," +
            "\r\n                             altview_id => :pAltViewId:," +
            "\r\n                             cr => :pCr:);";

        var queryParams = new QueryParameters
        {
            { "pIdDocument", DbType.Int32, pIdDocument },
            { "pAltViewId", DbType.Int32, pAltViewId.DbNull() },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        var query = db.CreateQuery<DtoPROC_DropAltView>(nameof(PROC_DropAltView), sqlServer, postgre, queryParams);
        // The audit records the lock and a write access keyed by the document id, not by the
        // alt-view id. Any audit consumer sees the owning document as the changed entity.
        return db.ExecuteQueryWithAudit(query, executor, auditOptions,
            c => c.MapLockId(pLockId)
            .MapKey(EntityAccessType.Write, pIdDocument));
    }

    /// <summary>
    /// Takes no arguments and uses the untyped CreateQuery, so the executor reads raw rows instead
    /// of a DTO.
    /// </summary>
    public static TResult PROC_GetLockedViews<TResult>(this DbSession db,
        Func<IDbQuery, TResult> executor)
    {
        const string sqlServer = "exec dbo.prGetLockedViews";
        const string postgre = "exec dt_altviews.prgetlockedviews" +
            "(cr => :pCr:);";
        var queryParams = new QueryParameters();
        var query = db.CreateQuery(nameof(PROC_GetLockedViews), sqlServer, postgre, queryParams);
        return executor(query);
    }

    /// <summary>
    /// Creates a link between two items identified by type, product and version strings, and
    /// returns the new link id. The unit and measure may be passed as null through DbNull();
    /// quantities and check rules are always sent as given.
    /// </summary>
    public static int PROC_LinkObject(this DbSession db,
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
        const string sqlServer = "exec dbo.prLinkObject" +
            "\r\n    @parent_type=:pParentType:" +
            ", @parent_product=:pParentProduct:" +
            ", @parent_version=:pParentVersion:," +
            "\r\n    @child_type=:pChildType:" +
            ", @child_product=:pChildProduct:" +
            ", @child_version=:pChildVersion:," +
            "\r\n    @link=:pLinkType:," +
            "\r\n    @minquantity=:pMinQuantity:" +
            ", @maxquantity=:pMaxQuantity:," +
            "\r\n    @unit=:pIdUnit:" +
            ", @measure=:pIdMeasure:" +
            ", @check_rules = :pCheckRules:," +
            "\r\n    @lock_id=:pLockId:" +
            ", @idlink=:pIdLink: output";
        const string postgre = "exec dt_links.prlinkobject(" +
            "parent_type => :pParentType:" +
            ",\r\n                          parent_product => :pParentProduct:" +
            ",\r\n                          parent_version => :pParentVersion:" +
            ",\r\n                          child_type => :pChildType:" +
            ",\r\n                          child_product => :pChildProduct:" +
            ",\r\n                          child_version => :pChildVersion:" +
            ",\r\n                          link_name => :pLinkType:" +
            ",\r\n                          minquantity => :pMinQuantity:" +
            ",\r\n                          maxquantity => :pMaxQuantity:" +
            ",\r\n                          measure => :pIdMeasure:" +
            ",\r\n                          unit => :pIdUnit:" +
            ",\r\n                          lock_id => :pLockId:" +
            ",\r\n                          check_rules => :pCheckRules:" +
            ",\r\n                          idlink => :pIdLink:);";

        var queryParams = new QueryParameters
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
        var query = db.ExecuteCommand(nameof(PROC_LinkObject), sqlServer, postgre, queryParams);
        // The procedure is expected to fill the output parameter. The int conversion is done by
        // GetOutputParameter.
        return query.GetOutputParameter<int>("pIdLink");
    }

    /// <summary>
    /// Like PROC_LinkObject, but it also passes the parent and child object ids to prNewLinks
    /// alongside the type, product and version strings.
    /// </summary>
    public static int PROC_NewLink(this DbSession db,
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
        const string sqlServer = "exec dbo.prNewLinks \r\n    @p_obj_id = :pParentObjId:," +
            "\r\n    @parent_type = :pParentType:," +
            "\r\n    @parent_product = :pParentProduct:, " +
            "\r\n    @parent_version = :pParentVersion:," +
            "\r\n    @c_obj_id = :pChildObjId:," +
            "\r\n    @child_type = :pChildType:, " +
            "\r\n    @child_product = :pChildProduct:, " +
            "\r\n    @child_version = :pChildVersion:," +
            "\r\n    @link = :pLinkType:," +
            "\r\n    @minquantity = :pMinQuantity:, " +
            "\r\n    @maxquantity = :pMaxQuantity:," +
            "\r\n    @measure = :pIdMeasure:," +
            "\r\n    @unit = :pIdUnit:," +
            "\r\n    @check_rules = :pCheckRules:," +
            "\r\n    @lock_id = :pLockId:," +
            "\r\n    @idlink = :pIdLink: output";
        // The PostgreSQL function is prnewlinks, and the link type binds to link_name, while SQL
        // Server uses @link.
        const string postgre = "exec dt_links.prnewlinks(" +
            "p_obj_id => :pParentObjId:" +
            ",\r\n                        parent_type => :pParentType:" +
            ",\r\n                        parent_product => :pParentProduct:" +
            ",\r\n                        parent_version => :pParentVersion:" +
            ",\r\n                        c_obj_id => :pChildObjId:" +
            ",\r\n                        child_type => :pChildType:" +
            ",\r\n                        child_product => :pChildProduct:" +
            ",\r\n                        child_version => :pChildVersion:" +
            ",\r\n                        link_name => :pLinkType:" +
            ",\r\n                        minquantity => :pMinQuantity:" +
            ",\r\n                        maxquantity => :pMaxQuantity:" +
            ",\r\n                        measure => :pIdMeasure:" +
            ",\r\n                        unit => :pIdUnit:" +
            ",\r\n                        lock_id => :pLockId:" +
            ",\r\n                        check_rules => :pCheckRules:" +
            ",\r\n                        idlink => :pIdLink:);";

        var queryParams = new QueryParameters
        {
            { "pParentObjId", DbType.Int32, pParentObjId },
            { "pParentType", DbType.String, pParentType },
            { "pParentProduct", DbType.String, pParentProduct },
            { "pParentVersion", DbType.String, pParentVersion },
            { "pChildObjId", DbType.Int32, pChildObjId },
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
        var query = db.ExecuteCommand(nameof(PROC_NewLink), sqlServer, postgre, queryParams);
        return query.GetOutputParameter<int>("pIdLink");
    }

    /// <summary>
    /// Changes quantities, unit and measure of an existing link. The link itself, its ends and its
    /// type are not changed by this call.
    /// </summary>
    public static void PROC_UpdateLink(this DbSession db,
        int pIdLink,
        double pMinQuantity,
        double pMaxQuantity,
        string pIdUnit,
        string pIdMeasure,
        int pCheckRules,
        int pLockId)
    {
        const string sqlServer = "exec dbo.prUpdateLink" +
            "\r\n     @idlink=:pIdLink:" +
            ",\r\n     @minquantity=:pMinQuantity:" +
            ", @maxquantity=:pMaxQuantity:," +
            "\r\n     @unit=:pIdUnit:" +
            ", @measure=:pIdMeasure:," +
            "\r\n     @check_rules = :pCheckRules:," +
            "\r\n     @lock_id=:pLockId:";
        // The PostgreSQL argument order differs from the SQL Server text, with measure before unit
        // and lock_id before check_rules. Binding is by name, so only the names matter.
        const string postgre = "exec dt_links.prupdatelink(" +
            "idlink => :pIdLink:" +
            ",\r\n                          minquantity => :pMinQuantity:" +
            ",\r\n                          maxquantity => :pMaxQuantity:" +
            ",\r\n                          measure => :pIdMeasure:" +
            ",\r\n                          unit => :pIdUnit:" +
            ",\r\n                          lock_id => :pLockId:" +
            ",\r\n                          check_rules => :pCheckRules:);";

        var queryParams = new QueryParameters
        {
            { "pIdLink", DbType.Int32, pIdLink },
            { "pMinQuantity", DbType.Double, pMinQuantity },
            { "pMaxQuantity", DbType.Double, pMaxQuantity },
            { "pIdUnit", DbType.String, pIdUnit.DbNull() },
            { "pIdMeasure", DbType.String, pIdMeasure.DbNull() },
            { "pCheckRules", DbType.Int32, pCheckRules },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        db.ExecuteCommand(nameof(PROC_UpdateLink), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Deletes one link by id, with the same check-rules and lock arguments as the other link
    /// calls.
    /// </summary>
    public static void PROC_DelLink(this DbSession db,
        int pIdLink,
        int pCheckRules,
        int pLockId)
    {
        const string sqlServer = "exec dbo.prDelLink " +
            "\r\n    @idlink=:pIdLink:" +
            ", @check_rules = :pCheckRules:" +
            ", @lock_id=:pLockId:";
        const string postgre = "exec dt_links.prdellink(" +
            "idlink  => :pIdLink:" +
            ",\r\n                          lock_id => :pLockId:" +
            ",\r\n                          check_rules => :pCheckRules:);";

        var queryParams = new QueryParameters
        {
            { "pIdLink", DbType.Int32, pIdLink },
            { "pCheckRules", DbType.Int32, pCheckRules },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        db.ExecuteCommand(nameof(PROC_DelLink), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Adds an attribute value to a link. The value can be a string and/or a binary image, and the
    /// GUID is sent as a string.
    /// </summary>
    public static void PROC_AddLinkAttrValue(this DbSession db,
        int pIdLink,
        string pAttribute,
        string pAttrValue,
        byte[] pImageValue,
        string pIdUnit,
        string pGuid,
        int pCheckRules,
        int pLockId)
    {
        const string sqlServer = "exec dbo.prAddLinkAttrValue" +
            " @idlink = :pIdLink:" +
            ", @attribute = :pAttribute:" +
            ", @attr_value = :pAttrValue:" +
            ", @image_value = :pImageValue:," +
            "\r\n                              @idunit = :pIdUnit:" +
            ", @guid = :pGuid:" +
            ", @check_rules = :pCheckRules:" +
            ", @lock_id = :pLockId:";
        const string postgre = "exec dt_attributes.praddlinkattrvalue(" +
            "idlink => :pIdLink:" +
            ", sattribute => :pAttribute:" +
            ", sattr_value => :pAttrValue:" +
            ", image_value => :pImageValue:," +
            "\r\n                                     idunit => :pIdUnit:" +
            ", guid => :pGuid:" +
            ", lock_id => :pLockId:" +
            ", check_rules => :pCheckRules:);";

        var queryParams = new QueryParameters
        {
            { "pIdLink", DbType.Int32, pIdLink },
            { "pAttribute", DbType.String, pAttribute },
            { "pAttrValue", DbType.String, pAttrValue },
            { "pImageValue", DbType.Binary, pImageValue },
            { "pIdUnit", DbType.String, pIdUnit.DbNull() },
            { "pGuid", DbType.String, pGuid },
            { "pCheckRules", DbType.Int32, pCheckRules },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        db.ExecuteCommand(nameof(PROC_AddLinkAttrValue), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Sets the display value of a link's attribute and audits the call. The procedure names refer
    /// to a blob attribute.
    /// </summary>
    public static void PROC_SetLinkAttributeDisplayValue(this DbSession db,
        int pIdLink,
        string pAttrName,
        string pAttrDisplayName,
        int pLockId,
        QueryAuditOptions auditOptions = null)
    {
        const string sqlServer = "exec dbo.prSetLinkBlobAttributeDisplayValue" +
            " @p_inIdLink = :pIdLink:, @p_stAttrName = :pAttrName:, @p_stAttrDisplayName = :pAttrDisplayName:" +
            ", @p_inIdLock = :pLockId:";
        const string postgre = "exec dt_attributes.prSetLinkBlobAttributeDisplayValue" +
            "(p_inIdLink => :pIdLink:" +
            ", p_stAttrName => :pAttrName:" +
            ", p_stAttrDisplayName => :pAttrDisplayName:" +
            ", p_inIdLock => :pLockId:);";
        var queryParams = new QueryParameters
        {
            { "pIdLink", DbType.Int32, pIdLink },
            { "pAttrName", DbType.String, pAttrName },
            { "pAttrDisplayName", DbType.String, pAttrDisplayName },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };

        // The audit maps the lock and a write access on the link id. This audited call does not go
        // through the DTO query path.
        db.ExecuteCommandWithAudit(nameof(PROC_SetLinkAttributeDisplayValue), sqlServer, postgre, queryParams, auditOptions,
            c => c.MapLockId(pLockId)
                  .MapLink(EntityAccessType.Write, pIdLink));
    }

    /// <summary>
    /// Removes one named attribute value from a link.
    /// </summary>
    public static void PROC_DelLinkAttrValue(this DbSession db,
        int pIdLink,
        string pAttribute,
        int pCheckRules,
        int pLockId)
    {
        const string sqlServer = "exec dbo.prDelLinkAttrValue" +
            " @idlink=:pIdLink:, @attribute=:pAttribute:" +
            ", @check_rules = :pCheckRules:, @lock_id=:pLockId:";
        const string postgre = "exec dt_attributes.prdellinkattrvalue(" +
            "idlink => :pIdLink:," +
            "\r\n                                     sattribute => :pAttribute:," +
            "\r\n                                     lock_id => :pLockId:," +
            "\r\n                                     check_rules => :pCheckRules:);";

        var queryParams = new QueryParameters
        {
            { "pIdLink", DbType.Int32, pIdLink },
            { "pAttribute", DbType.String, pAttribute },
            { "pCheckRules", DbType.Int32, pCheckRules },
            { "pLockId", DbType.Int32, pLockId.DbNull() }
        };
        db.ExecuteCommand(nameof(PROC_DelLinkAttrValue), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Writes an entry to the operation journal. pIdVersion binds to the procedure's obj_id
    /// argument.
    /// </summary>
    public static void PROC_WriteLog(this DbSession db,
        string pObject,
        int pIdVersion,
        Int16 pOpCode,
        string pComments)
    {
        const string sqlServer = "exec dbo.prWriteLog @sobject = :pObject:" +
            ", @obj_id=:pIdVersion:, @op_code=:pOpCode:" +
            ", @comments=:pComments:";
        const string postgre = "exec dt_journal.prwritelog(" +
            "sobject => :pObject:," +
            "\r\n                          comments => :pComments:," +
            "\r\n                          op_code => :pOpCode:," +
            "\r\n                          obj_id => :pIdVersion:);";

        var queryParams = new QueryParameters
        {
            { "pObject", DbType.String, pObject.DbNull() },
            { "pIdVersion", DbType.Int32, pIdVersion },
            { "pOpCode", DbType.Int16, pOpCode },
            { "pComments", DbType.String, pComments }
        };
        db.ExecuteCommand(nameof(PROC_WriteLog), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Grants a user privileges on an object version. pPrivileges is passed as an int without
    /// interpretation here.
    /// </summary>
    public static void PROC_GrantRightsForObject(this DbSession db,
        int pVersionId,
        int pUserId,
        int pPrivileges)
    {
        const string sqlServer = "exec dbo.prGrantRightsForObject " +
            "\r\n    @ID=:pVersionId:, @USER_ID=:pUserId:" +
            ", @PRIVILEGES=:pPrivileges:";
        const string postgre = "exec dt_access.prgrantrightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                     p_iniduser => :pUserId:," +
            "\r\n                                     p_inprivileges => :pPrivileges:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pUserId", DbType.Int32, pUserId },
            { "pPrivileges", DbType.Int32, pPrivileges }
        };
        db.ExecuteCommand(nameof(PROC_GrantRightsForObject), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Revokes a user's rights on an object version. It takes no privilege argument, so what is
    /// removed is decided by the procedure.
    /// </summary>
    public static void PROC_RevokeRightsForObject(this DbSession db,
        int pVersionId,
        int pUserId)
    {
        const string sqlServer = "exec dbo.prRevokeRightsForObject " +
            "\r\n    @ID=:pVersionId:, @USER_ID=:pUserId:";
        const string postgre = "exec dt_access.prrevokerightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                      p_iniduser => :pUserId:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pUserId", DbType.Int32, pUserId }
        };
        db.ExecuteCommand(nameof(PROC_RevokeRightsForObject), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Grants a role privileges on an object version. The SQL Server procedure name is
    /// prGrantRolesRightsForObject, with a plural Roles.
    /// </summary>
    public static void PROC_GrantRoleRightsForObject(this DbSession db,
        int pVersionId,
        int pRoleId,
        int pPrivileges)
    {
        const string sqlServer = "exec dbo.prGrantRolesRightsForObject" +
            "\r\n    @ID=:pVersionId:, @Role_ID=:pRoleId:" +
            ", @PRIVILEGES=:pPrivileges:";
        const string postgre = "exec dt_access.prgrantrolesrightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                          p_inidrole => :pRoleId:," +
            "\r\n                                          p_inprivileges => :pPrivileges:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pRoleId", DbType.Int32, pRoleId },
            { "pPrivileges", DbType.Int32, pPrivileges }
        };
        db.ExecuteCommand(nameof(PROC_GrantRoleRightsForObject), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Grants a department privileges on an object version, with the same binding shape as the user
    /// and role grants.
    /// </summary>
    public static void PROC_GrantDepRightsForObject(this DbSession db,
        int pVersionId,
        int pDepartmentId,
        int pPrivileges)
    {
        const string sqlServer = "exec dbo.prGrantDepRightsForObject" +
            "\r\n    @ID=:pVersionId:, @DEPARTMENT_ID=:pDepartmentId:" +
            ", @PRIVILEGES=:pPrivileges:";
        const string postgre = "exec dt_access.prgrantdeprightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                        p_iniddepartment => :pDepartmentId:," +
            "\r\n                                        p_inprivileges => :pPrivileges:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pDepartmentId", DbType.Int32, pDepartmentId },
            { "pPrivileges", DbType.Int32, pPrivileges }
        };
        db.ExecuteCommand(nameof(PROC_GrantDepRightsForObject), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Revokes a role's rights on an object version. The procedure name uses the singular Role,
    /// unlike the grant.
    /// </summary>
    public static void PROC_RevokeRoleRightsForObject(this DbSession db,
        int pVersionId,
        int pRoleId)
    {
        const string sqlServer = "exec dbo.prRevokeRoleRightsForObject" +
            "\r\n    @ID=:pVersionId:, @Role_ID=:pRoleId:";
        const string postgre = "exec dt_access.prrevokerolerightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                          p_inidrole => :pRoleId:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pRoleId", DbType.Int32, pRoleId }
        };
        db.ExecuteCommand(nameof(PROC_RevokeRoleRightsForObject), sqlServer, postgre, queryParams);
    }

    /// <summary>
    /// Revokes a department's rights on an object version.
    /// </summary>
    public static void PROC_RevokeDepRightsForObject(this DbSession db,
        int pVersionId,
        int pDepartmentId)
    {
        const string sqlServer = "exec dbo.prRevokeDepRightsForObject" +
            "\r\n    @ID=:pVersionId:, @DEPARTMENT_ID=:pDepartmentId:";
        const string postgre = "exec dt_access.prrevokedeprightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                         p_iniddepartment => :pDepartmentId:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pDepartmentId", DbType.Int32, pDepartmentId }
        };
        db.ExecuteCommand(nameof(PROC_RevokeDepRightsForObject), sqlServer, postgre, queryParams);
    }
}
