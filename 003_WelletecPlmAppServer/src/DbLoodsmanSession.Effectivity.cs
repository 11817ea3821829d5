/*
 * Wraps the stored procedures that configure effectivity: creating, renaming and deleting
 * effectivity types, their attributes, which object types they apply to, copy options, access by
 * type, state and role, and the attribute that decides a document's link. Each method builds one
 * SQL Server call in the dbo schema and one PostgreSQL call in md_effectivity. It hands both
 * texts, the parameter set and its own name to the DbSession. Commands go through ExecuteCommand.
 * Reads go through CreateQuery, with the caller's executor reading the query. No method depends on
 * another's state, so they can be called in any order the database allows.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the effectivity configuration: effectivity types, their attributes, the types they are
    /// available to (with copy options and access by state) and the attributes that determine a document's link.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Creates an effectivity type named name and returns the integer the procedure writes to
        /// its output parameter.
        /// </summary>
        public static int NewEffectivityType(this DbSession db, string name)
        {
            // The :name: placeholders in both texts are matched by name to the QueryParameters
            // entries below, so a key renamed in one place must be renamed in the other. The SQL
            // Server text marks the result with out, while the PostgreSQL text passes it as a
            // named argument.
            const string MSSQL = "exec dbo.prNewEffectivityType @p_name = :name:, @p_result = :pResult: out";
            const string PGSQL = "exec md_effectivity.prNewEffectivityType(p_name => :name:, p_result => :pResult:);";
            // pResult is declared with ParameterDirection.Output and no value, so only the
            // procedure sets it.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // The output value can be read only after ExecuteCommand returns. The key given to
            // GetOutputParameter must match the one declared above.
            return db.ExecuteCommand(nameof(NewEffectivityType), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Lists effectivity types through a query typed to DtoMD_GetEffs. The query is passed to
        /// executor, and whatever the executor returns becomes this method's result, so the caller
        /// decides how rows are read.
        /// </summary>
        public static T MD_GetEffs<T>(this DbSession db, Func<IDbQuery<DtoMD_GetEffs>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetEffs";
            // The PostgreSQL text has a cr argument with placeholder pCr that isn't among the
            // parameters built here. The SQL Server text takes no arguments at all, so the
            // parameter set is empty.
            const string PGSQL = "exec md_effectivity.prGetEffs(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoMD_GetEffs>(nameof(MD_GetEffs), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Renames the effectivity type with id idEff to newName and returns nothing.
        /// </summary>
        public static void RenameEffectivityType(this DbSession db, int idEff, string newName)
        {
            const string MSSQL = "exec dbo.prRenameEffectivityType @p_idEff = :idEff:, @p_newName = :newName:";
            const string PGSQL = "exec md_effectivity.prRenameEffectivityType(p_idEff => :idEff:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "idEff", DbType.Int32, idEff },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(RenameEffectivityType), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes the effectivity type idEff and gives no result back to the caller.
        /// </summary>
        public static void DeleteEffectivityType(this DbSession db, int idEff)
        {
            const string MSSQL = "exec dbo.prDeleteEffectivityType @p_idEff = :idEff:";
            const string PGSQL = "exec md_effectivity.prDeleteEffectivityType(p_idEff => :idEff:);";
            var parameters = new QueryParameters
            {
                { "idEff", DbType.Int32, idEff }
            };
            db.ExecuteCommand(nameof(DeleteEffectivityType), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Stores the boolean from canSetRefEndProduct as the procedure's canRef argument for
        /// effectivity type idEff.
        /// </summary>
        public static void SetCanRefEndProductEff(this DbSession db, int idEff, bool canSetRefEndProduct)
        {
            const string MSSQL = "exec dbo.prSetCanRefEndProductEff @p_idEff = :idEff:, @p_canRef = :canRef:";
            const string PGSQL = "exec md_effectivity.prSetCanRefEndProductEff(p_idEff => :idEff:, p_canRef => :canRef:);";
            var parameters = new QueryParameters
            {
                { "idEff", DbType.Int32, idEff },
                { "canRef", DbType.Boolean, canSetRefEndProduct }
            };
            db.ExecuteCommand(nameof(SetCanRefEndProductEff), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Adds the attribute attrName to an effectivity type and returns the procedure's integer
        /// result. Unlike most methods here, both the type and the attribute are given by name, not
        /// by id.
        /// </summary>
        public static int AddEffTypeAttribute(this DbSession db, string effTypeName, string attrName)
        {
            const string MSSQL = "exec dbo.prAddEffTypeAttribute @p_effTypeName = :effTypeName:, @p_attrName = :attrName:, @p_result = :pResult: out";
            const string PGSQL = "exec md_effectivity.prAddEffTypeAttribute(p_effTypeName => :effTypeName:, p_attrName => :attrName:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "effTypeName", DbType.String, effTypeName },
                { "attrName", DbType.String, attrName },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(AddEffTypeAttribute), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Removes the attribute attrName from the effectivity type effTypeName, again addressing
        /// both by name.
        /// </summary>
        public static void DelEffTypeAttribute(this DbSession db, string effTypeName, string attrName)
        {
            const string MSSQL = "exec dbo.prDelEffTypeAttribute @p_effTypeName = :effTypeName:, @p_attrName = :attrName:";
            const string PGSQL = "exec md_effectivity.prDelEffTypeAttribute(p_effTypeName => :effTypeName:, p_attrName => :attrName:);";
            var parameters = new QueryParameters
            {
                { "effTypeName", DbType.String, effTypeName },
                { "attrName", DbType.String, attrName }
            };
            db.ExecuteCommand(nameof(DelEffTypeAttribute), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Reads the effectivity types linked to the object type idType. The executor gets an
        /// untyped IDbQuery, so it must know the shape of the columns the procedure returns.
        /// </summary>
        public static T GetTypesEffectivityOfType<T>(this DbSession db, int idType, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypesEffectivityOfType @p_idType = :idType:";
            const string PGSQL = "exec md_effectivity.prGetTypesEffectivityOfType(p_idType => :idType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType }
            };
            return executor(db.CreateQuery(nameof(GetTypesEffectivityOfType), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Links effectivity type idEffectivity to object type idType and returns the integer the
        /// procedure writes to pResult.
        /// </summary>
        public static int AddTypeEffectivityToType(this DbSession db, int idType, int idEffectivity)
        {
            const string MSSQL = "exec dbo.prAddTypeEffectivityToType @p_idType = :idType:, @p_idEff = :idEff:, @p_result = :pResult: out";
            const string PGSQL = "exec md_effectivity.prAddTypeEffectivityToType(p_idType => :idType:, p_idEff => :idEff:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idEff", DbType.Int32, idEffectivity },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(AddTypeEffectivityToType), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Sets the single onCreateDoCopy flag for an existing type and effectivity pair.
        /// SetTypeEffectivityCopyOptions instead sets separate flags for new versions and copies.
        /// </summary>
        public static void UpdateTypeEffectivityForType(this DbSession db, int idType, int idEffectivity, bool onCreateDoCopy)
        {
            const string MSSQL = "exec dbo.prUpdateTypeEffectivityForType @p_idType = :idType:, @p_idEff = :idEff:, @p_onCreateDoCopy = :onCreateDoCopy:";
            const string PGSQL = "exec md_effectivity.prUpdateTypeEffectivityForType(p_idType => :idType:, p_idEff => :idEff:, p_onCreateDoCopy => :onCreateDoCopy:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idEff", DbType.Int32, idEffectivity },
                { "onCreateDoCopy", DbType.Boolean, onCreateDoCopy }
            };
            db.ExecuteCommand(nameof(UpdateTypeEffectivityForType), MSSQL, PGSQL, parameters);
        }

        public static void DelTypeEffectivityFromType(this DbSession db, int idType, int idEffectivity)
        {
            const string MSSQL = "exec dbo.prDelTypeEffectivityFromType @p_idType = :idType:, @p_idEff = :idEff:";
            const string PGSQL = "exec md_effectivity.prDelTypeEffectivityFromType(p_idType => :idType:, p_idEff => :idEff:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idEff", DbType.Int32, idEffectivity }
            };
            db.ExecuteCommand(nameof(DelTypeEffectivityFromType), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Reads the access entries of one type and effectivity pair through the caller's executor,
        /// with the same cr and pCr argument in the PostgreSQL text as the other reads.
        /// </summary>
        public static T GetTypeEffectivityOfTypeACL<T>(this DbSession db, int idType, int idEffectivity, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeEffectivityOfTypeACL @p_idType = :idType:, @p_idEff = :idEff:";
            const string PGSQL = "exec md_effectivity.prGetTypeEffectivityOfTypeACL(p_idType => :idType:, p_idEff => :idEff:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idEff", DbType.Int32, idEffectivity }
            };
            return executor(db.CreateQuery(nameof(GetTypeEffectivityOfTypeACL), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Sets access for the combination of type, state, effectivity type and role. Access is a
        /// short and is sent as DbType.Int16, so any value from -32768 to 32767 passes through to
        /// the procedure.
        /// </summary>
        public static void SetTypeStateEffectivityAccess(this DbSession db, int typeId, int stateId, int effTypeId, string roleName, short access)
        {
            const string MSSQL = "exec dbo.prSetTypeStateEffectivityAccess @p_typeId = :typeId:, @p_stateId = :stateId:, @p_effTypeId = :effTypeId:, @p_roleName = :roleName:, @p_access = :access:";
            const string PGSQL = "exec md_effectivity.prSetTypeStateEffectivityAccess(p_typeId => :typeId:, p_stateId => :stateId:, p_effTypeId => :effTypeId:, p_roleName => :roleName:, p_access => :access:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId },
                { "stateId", DbType.Int32, stateId },
                { "effTypeId", DbType.Int32, effTypeId },
                { "roleName", DbType.String, roleName },
                { "access", DbType.Int16, access }
            };
            db.ExecuteCommand(nameof(SetTypeStateEffectivityAccess), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Records idAttr as the attribute used to decide the link of document idDoc for relation
        /// type idTypeRel.
        /// </summary>
        public static void SetAttrForLinkDeterminationDoc(this DbSession db, int idDoc, int idTypeRel, int idAttr)
        {
            const string MSSQL = "exec dbo.prSetAttrForLinkDeterminationDoc @p_idDoc = :idDoc:, @p_idTypeRel = :idTypeRel:, @p_idAttr = :idAttr:";
            const string PGSQL = "exec md_effectivity.prSetAttrForLinkDeterminationDoc(p_idDoc => :idDoc:, p_idTypeRel => :idTypeRel:, p_idAttr => :idAttr:);";
            var parameters = new QueryParameters
            {
                { "idDoc", DbType.Int32, idDoc },
                { "idTypeRel", DbType.Int32, idTypeRel },
                { "idAttr", DbType.Int32, idAttr }
            };
            db.ExecuteCommand(nameof(SetAttrForLinkDeterminationDoc), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Removes the link-deciding attribute for a document and relation type pair. No attribute
        /// id is needed, since the pair alone is the key.
        /// </summary>
        public static void DeleteLinkDeterminationDocAttr(this DbSession db, int idDoc, int idTypeRel)
        {
            const string MSSQL = "exec dbo.prDeleteLinkDeterminationDocAttr @p_idDoc = :idDoc:, @p_idTypeRel = :idTypeRel:";
            const string PGSQL = "exec md_effectivity.prDeleteLinkDeterminationDocAttr(p_idDoc => :idDoc:, p_idTypeRel => :idTypeRel:);";
            var parameters = new QueryParameters
            {
                { "idDoc", DbType.Int32, idDoc },
                { "idTypeRel", DbType.Int32, idTypeRel }
            };
            db.ExecuteCommand(nameof(DeleteLinkDeterminationDocAttr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Sets two copy flags for a type and effectivity pair: copyOnCreateVersion goes to
        /// onVersion and copyOnCreateCopy to onCopy, both as booleans.
        /// </summary>
        public static void SetTypeEffectivityCopyOptions(this DbSession db, int typeId, int effectivityId, bool copyOnCreateVersion, bool copyOnCreateCopy)
        {
            const string MSSQL = "exec dbo.prSetTypeEffectivityCopyOptions @p_typeId = :typeId:, @p_effId = :effId:, @p_onVersion = :onVersion:, @p_onCopy = :onCopy:";
            const string PGSQL = "exec md_effectivity.prSetTypeEffectivityCopyOptions(p_typeId => :typeId:, p_effId => :effId:, p_onVersion => :onVersion:, p_onCopy => :onCopy:);";
            var parameters = new QueryParameters
            {
                { "typeId", DbType.Int32, typeId },
                { "effId", DbType.Int32, effectivityId },
                { "onVersion", DbType.Boolean, copyOnCreateVersion },
                { "onCopy", DbType.Boolean, copyOnCreateCopy }
            };
            db.ExecuteCommand(nameof(SetTypeEffectivityCopyOptions), MSSQL, PGSQL, parameters);
        }
    }
}
