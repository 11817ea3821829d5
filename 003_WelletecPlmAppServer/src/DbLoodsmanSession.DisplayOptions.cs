/*
 * Exposes display-option stored procedures as extension methods on DbSession, each pairing an SQL
 * Server call in dbo with a PostgreSQL call in md_display under the same procedure name. Every
 * method fills a QueryParameters set whose keys match the :name: placeholders in both texts, and
 * passes it to the session together with the method's own name. Methods that change data go
 * through ExecuteCommand; three of them return the Int32 output pResult. Methods that read rows
 * build a query with CreateQuery, typed by a Dto row class in most cases, and hand it to a
 * caller-supplied executor whose result they return. Sort cases are addressed by profile, type and
 * link names plus a using index, while their attribute and type orders take an integer idCase;
 * profiles are named on creation, copy, rename and delete, but addressed by id for their meta
 * files and users.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the display options: sort cases of profiles, types and links with their attribute and type orders, profiles and their meta files.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Both order and sortOrder are nullable and are passed as Int32 either way, so a caller
        /// may leave either unset. This is the only attribute-sort method that carries a second
        /// value, sortOrder; the tree variant below takes order alone.
        /// </summary>
        public static void CED_AddAttrSortTable(this DbSession db, int idCase, string attrName, int? order, int? sortOrder)
        {
            const string MSSQL = "exec dbo.prAddAttrSortTable @p_idCase = :idCase:, @p_attrName = :attrName:, @p_order = :order:, @p_sortOrder = :sortOrder:";
            const string PGSQL = "exec md_display.prAddAttrSortTable(p_idCase => :idCase:, p_attrName => :attrName:, p_order => :order:, p_sortOrder => :sortOrder:);";
            // Each key here must match a :name: placeholder in both the MSSQL and PGSQL texts
            // above, so renaming a placeholder means changing both strings and this key together.
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "attrName", DbType.String, attrName },
                { "order", DbType.Int32, order },
                { "sortOrder", DbType.Int32, sortOrder }
            };
            // The result of ExecuteCommand is discarded because this procedure declares no output
            // parameter; the caller learns nothing beyond whether the call returned.
            db.ExecuteCommand(nameof(CED_AddAttrSortTable), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Same shape as CED_AddAttrSortTable without sortOrder; order is nullable and is still
        /// sent as an Int32 parameter.
        /// </summary>
        public static void CED_AddAttrSortTree(this DbSession db, int idCase, string attrName, int? order)
        {
            const string MSSQL = "exec dbo.prAddAttrSortTree @p_idCase = :idCase:, @p_attrName = :attrName:, @p_order = :order:";
            const string PGSQL = "exec md_display.prAddAttrSortTree(p_idCase => :idCase:, p_attrName => :attrName:, p_order => :order:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "attrName", DbType.String, attrName },
                { "order", DbType.Int32, order }
            };
            db.ExecuteCommand(nameof(CED_AddAttrSortTree), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A sort case is keyed by three names plus usingIndex, the same four values that
        /// CED_DelSortCase and CVI_GetSortCase take. Here fromId is an extra, non-nullable Int32
        /// passed alongside them.
        /// </summary>
        public static void CED_AddSortCase(this DbSession db, string profileName, string typeName, string linkName, int usingIndex, int fromId)
        {
            const string MSSQL = "exec dbo.prAddSortCase @p_profileName = :profileName:, @p_typeName = :typeName:, @p_linkName = :linkName:, @p_usingIndex = :usingIndex:, @p_fromId = :fromId:";
            const string PGSQL = "exec md_display.prAddSortCase(p_profileName => :profileName:, p_typeName => :typeName:, p_linkName => :linkName:, p_usingIndex => :usingIndex:, p_fromId => :fromId:);";
            var parameters = new QueryParameters
            {
                { "profileName", DbType.String, profileName },
                { "typeName", DbType.String, typeName },
                { "linkName", DbType.String, linkName },
                { "usingIndex", DbType.Int32, usingIndex },
                { "fromId", DbType.Int32, fromId }
            };
            db.ExecuteCommand(nameof(CED_AddSortCase), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Identifies the case by the same four values used to add it, with no fromId, so a caller
        /// needs only the names and index and no case id.
        /// </summary>
        public static void CED_DelSortCase(this DbSession db, string profileName, string typeName, string linkName, int usingIndex)
        {
            const string MSSQL = "exec dbo.prDelSortCase @p_profileName = :profileName:, @p_typeName = :typeName:, @p_linkName = :linkName:, @p_usingIndex = :usingIndex:";
            const string PGSQL = "exec md_display.prDelSortCase(p_profileName => :profileName:, p_typeName => :typeName:, p_linkName => :linkName:, p_usingIndex => :usingIndex:);";
            var parameters = new QueryParameters
            {
                { "profileName", DbType.String, profileName },
                { "typeName", DbType.String, typeName },
                { "linkName", DbType.String, linkName },
                { "usingIndex", DbType.Int32, usingIndex }
            };
            db.ExecuteCommand(nameof(CED_DelSortCase), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// There are no inputs, so an empty QueryParameters set is passed. The PGSQL text alone
        /// adds cr =&gt; :pCr:, a placeholder for which no key is added here; the MSSQL text has no
        /// counterpart to it.
        /// </summary>
        public static T CVI_GetAllSortCase<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetAllSortCase>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllSortCase";
            const string PGSQL = "exec md_display.prGetAllSortCase(cr => :pCr:);";
            var parameters = new QueryParameters();
            // The executor receives the query built by CreateQuery and decides how to read the
            // rows, and whatever it returns becomes this method's result; for example, one caller
            // could choose T as a list of rows and another a count.
            return executor(db.CreateQuery<DtoCVI_GetAllSortCase>(nameof(CVI_GetAllSortCase), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Narrows the sort cases by usingIndex alone, yet yields the same DtoCVI_GetAllSortCase
        /// row type as the full list, so code reading either result can be shared.
        /// </summary>
        public static T CVI_GetIndexSortCase<T>(this DbSession db, int usingIndex, Func<IDbQuery<DtoCVI_GetAllSortCase>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetIndexSortCase @p_usingIndex = :usingIndex:";
            const string PGSQL = "exec md_display.prGetIndexSortCase(p_usingIndex => :usingIndex:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "usingIndex", DbType.Int32, usingIndex }
            };
            return executor(db.CreateQuery<DtoCVI_GetAllSortCase>(nameof(CVI_GetIndexSortCase), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Looks up cases by the same four values that CED_AddSortCase and CED_DelSortCase take,
        /// and reuses the DtoCVI_GetAllSortCase row type.
        /// </summary>
        public static T CVI_GetSortCase<T>(this DbSession db, string profileName, string typeName, string linkName, int usingIndex, Func<IDbQuery<DtoCVI_GetAllSortCase>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSortCase @p_profileName = :profileName:, @p_typeName = :typeName:, @p_linkName = :linkName:, @p_usingIndex = :usingIndex:";
            const string PGSQL = "exec md_display.prGetSortCase(p_profileName => :profileName:, p_typeName => :typeName:, p_linkName => :linkName:, p_usingIndex => :usingIndex:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "profileName", DbType.String, profileName },
                { "typeName", DbType.String, typeName },
                { "linkName", DbType.String, linkName },
                { "usingIndex", DbType.Int32, usingIndex }
            };
            return executor(db.CreateQuery<DtoCVI_GetAllSortCase>(nameof(CVI_GetSortCase), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads the table sort of one case, keyed only by idCase, the integer that the
        /// CED_AddAttrSortTable and CED_DelAttrSortTable methods also take.
        /// </summary>
        public static T CVI_GetSortTable<T>(this DbSession db, int idCase, Func<IDbQuery<DtoCVI_GetSortTable>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSortTable @p_idCase = :idCase:";
            const string PGSQL = "exec md_display.prGetSortTable(p_idCase => :idCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase }
            };
            return executor(db.CreateQuery<DtoCVI_GetSortTable>(nameof(CVI_GetSortTable), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Same pattern as CVI_GetSortTable, but for the tree order written by CED_AddAttrSortTree,
        /// with its own DtoCVI_GetSortTree row type.
        /// </summary>
        public static T CVI_GetSortTree<T>(this DbSession db, int idCase, Func<IDbQuery<DtoCVI_GetSortTree>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSortTree @p_idCase = :idCase:";
            const string PGSQL = "exec md_display.prGetSortTree(p_idCase => :idCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase }
            };
            return executor(db.CreateQuery<DtoCVI_GetSortTree>(nameof(CVI_GetSortTree), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads the type order of a case, which CED_AddTypeSort and CED_DelTypeSort write under
        /// the same idCase.
        /// </summary>
        public static T CVI_GetSortTypes<T>(this DbSession db, int idCase, Func<IDbQuery<DtoCVI_GetSortTypes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSortTypes @p_idCase = :idCase:";
            const string PGSQL = "exec md_display.prGetSortTypes(p_idCase => :idCase:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase }
            };
            return executor(db.CreateQuery<DtoCVI_GetSortTypes>(nameof(CVI_GetSortTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// order is nullable, as in the attribute-sort adders; typeName names the type inside the
        /// case given by idCase.
        /// </summary>
        public static void CED_AddTypeSort(this DbSession db, int idCase, string typeName, int? order)
        {
            const string MSSQL = "exec dbo.prAddTypeSort @p_idCase = :idCase:, @p_typeName = :typeName:, @p_order = :order:";
            const string PGSQL = "exec md_display.prAddTypeSort(p_idCase => :idCase:, p_typeName => :typeName:, p_order => :order:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "typeName", DbType.String, typeName },
                { "order", DbType.Int32, order }
            };
            db.ExecuteCommand(nameof(CED_AddTypeSort), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Identifies the entry by idCase and attrName only; no order is given, so the pair alone
        /// selects what the procedure acts on.
        /// </summary>
        public static void CED_DelAttrSortTable(this DbSession db, int idCase, string attrName)
        {
            const string MSSQL = "exec dbo.prDelAttrSortTable @p_idCase = :idCase:, @p_attrName = :attrName:";
            const string PGSQL = "exec md_display.prDelAttrSortTable(p_idCase => :idCase:, p_attrName => :attrName:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "attrName", DbType.String, attrName }
            };
            db.ExecuteCommand(nameof(CED_DelAttrSortTable), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Mirrors CED_DelAttrSortTable for the tree order, using the same idCase and attrName
        /// pair.
        /// </summary>
        public static void CED_DelAttrSortTree(this DbSession db, int idCase, string attrName)
        {
            const string MSSQL = "exec dbo.prDelAttrSortTree @p_idCase = :idCase:, @p_attrName = :attrName:";
            const string PGSQL = "exec md_display.prDelAttrSortTree(p_idCase => :idCase:, p_attrName => :attrName:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "attrName", DbType.String, attrName }
            };
            db.ExecuteCommand(nameof(CED_DelAttrSortTree), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Mirrors the attribute deletes for a type entry, keyed by idCase and typeName.
        /// </summary>
        public static void CED_DelTypeSort(this DbSession db, int idCase, string typeName)
        {
            const string MSSQL = "exec dbo.prDelTypeSort @p_idCase = :idCase:, @p_typeName = :typeName:";
            const string PGSQL = "exec md_display.prDelTypeSort(p_idCase => :idCase:, p_typeName => :typeName:);";
            var parameters = new QueryParameters
            {
                { "idCase", DbType.Int32, idCase },
                { "typeName", DbType.String, typeName }
            };
            db.ExecuteCommand(nameof(CED_DelTypeSort), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Addresses the profile by name, whereas the meta-file and user methods below take its
        /// integer profileId.
        /// </summary>
        public static void CED_DelProfile(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelProfile @p_name = :name:";
            const string PGSQL = "exec md_display.prDelProfile(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(CED_DelProfile), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Like CVI_GetAllSortCase, this read takes no inputs: it passes an empty parameter set,
        /// and only the PGSQL text carries the cr =&gt; :pCr: argument.
        /// </summary>
        public static T CVI_GetProfiles<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetProfiles>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProfiles";
            const string PGSQL = "exec md_display.prGetProfiles(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetProfiles>(nameof(CVI_GetProfiles), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The returned integer is whatever the procedure writes into pResult;
        /// GetOutputParameter&lt;int&gt; reads it from the ExecuteCommand result.
        /// </summary>
        public static int CED_NewProfile(this DbSession db, string name)
        {
            // The MSSQL text marks pResult with out, while the PGSQL text passes it by name only;
            // both bind to the single Output entry declared below.
            const string MSSQL = "exec dbo.prNewProfile @p_name = :name:, @p_result = :pResult: out";
            const string PGSQL = "exec md_display.prNewProfile(p_name => :name:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewProfile), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Both arguments are strings, so swapping baseProfileName and newProfileName compiles
        /// silently; the base comes first in the signature and in both SQL texts.
        /// </summary>
        public static int CED_CopyProfile(this DbSession db, string baseProfileName, string newProfileName)
        {
            const string MSSQL = "exec dbo.prCopyProfile @p_baseProfileName = :baseProfileName:, @p_newProfileName = :newProfileName:, @p_result = :pResult: out";
            const string PGSQL = "exec md_display.prCopyProfile(p_baseProfileName => :baseProfileName:, p_newProfileName => :newProfileName:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "baseProfileName", DbType.String, baseProfileName },
                { "newProfileName", DbType.String, newProfileName },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_CopyProfile), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Renames by matching name; like CED_CopyProfile, it takes two adjacent strings whose
        /// order the compiler cannot check.
        /// </summary>
        public static void CED_UpdateProfile(this DbSession db, string name, string newName)
        {
            const string MSSQL = "exec dbo.prUpdateProfile @p_name = :name:, @p_newName = :newName:";
            const string PGSQL = "exec md_display.prUpdateProfile(p_name => :name:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(CED_UpdateProfile), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Acts on every meta file of the profile through profileId alone; CED_ResetProfileMetaFile
        /// below narrows this to one metafileId.
        /// </summary>
        public static void CED_ResetProfileMetaFiles(this DbSession db, int profileId)
        {
            const string MSSQL = "exec dbo.prResetProfileMetaFiles @p_profileId = :profileId:";
            const string PGSQL = "exec md_display.prResetProfileMetaFiles(p_profileId => :profileId:);";
            var parameters = new QueryParameters
            {
                { "profileId", DbType.Int32, profileId }
            };
            db.ExecuteCommand(nameof(CED_ResetProfileMetaFiles), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes both profileId and metafileId, unlike CED_DeleteProfileMetaFile and
        /// CED_UpdateProfileMetaFile, which name the meta file alone.
        /// </summary>
        public static void CED_ResetProfileMetaFile(this DbSession db, int profileId, int metafileId)
        {
            const string MSSQL = "exec dbo.prResetProfileMetaFile @p_profileId = :profileId:, @p_metafileId = :metafileId:";
            const string PGSQL = "exec md_display.prResetProfileMetaFile(p_profileId => :profileId:, p_metafileId => :metafileId:);";
            var parameters = new QueryParameters
            {
                { "profileId", DbType.Int32, profileId },
                { "metafileId", DbType.Int32, metafileId }
            };
            db.ExecuteCommand(nameof(CED_ResetProfileMetaFile), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Uses the untyped IDbQuery, so the executor must read columns itself; no Dto row class
        /// fixes their shape here.
        /// </summary>
        public static T CED_GetProfileMetaFiles<T>(this DbSession db, int profileId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProfileMetaFiles @p_profileId = :profileId:";
            const string PGSQL = "exec md_display.prGetProfileMetaFiles(p_profileId => :profileId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "profileId", DbType.Int32, profileId }
            };
            return executor(db.CreateQuery(nameof(CED_GetProfileMetaFiles), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// size is sent as given and is not compared with content.Length in this method, so a
        /// caller passing size 10 with a 12-byte array sends both values unchanged. The new id
        /// comes back through pResult.
        /// </summary>
        public static int CED_AddProfileMetaFile(this DbSession db, int profileId, string key, string sourceFileName, byte[] content, string targetFileName, int size)
        {
            const string MSSQL = "exec dbo.prAddProfileMetaFile @p_profileId = :profileId:, @p_key = :key:, @p_sourceFileName = :sourceFileName:, @p_content = :content:, @p_targetFileName = :targetFileName:, @p_size = :size:, @p_result = :pResult: out";
            const string PGSQL = "exec md_display.prAddProfileMetaFile(p_profileId => :profileId:, p_key => :key:, p_sourceFileName => :sourceFileName:, p_content => :content:, p_targetFileName => :targetFileName:, p_size => :size:, p_result => :pResult:);";
            // content goes as DbType.Binary; sourceFileName and targetFileName are separate
            // strings, and here content sits between them in the argument list.
            var parameters = new QueryParameters
            {
                { "profileId", DbType.Int32, profileId },
                { "key", DbType.String, key },
                { "sourceFileName", DbType.String, sourceFileName },
                { "content", DbType.Binary, content },
                { "targetFileName", DbType.String, targetFileName },
                { "size", DbType.Int32, size },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_AddProfileMetaFile), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// The argument order differs from CED_AddProfileMetaFile: sourceFileName and
        /// targetFileName are adjacent here and come before content. Callers moving code between
        /// the two methods must reorder these arguments. size is nullable here, though it is
        /// required when adding.
        /// </summary>
        public static void CED_UpdateProfileMetaFile(this DbSession db, int metafileId, string sourceFileName, string targetFileName, byte[] content, int? size)
        {
            const string MSSQL = "exec dbo.prUpdateProfileMetaFile @p_metafileId = :metafileId:, @p_sourceFileName = :sourceFileName:, @p_targetFileName = :targetFileName:, @p_content = :content:, @p_size = :size:";
            const string PGSQL = "exec md_display.prUpdateProfileMetaFile(p_metafileId => :metafileId:, p_sourceFileName => :sourceFileName:, p_targetFileName => :targetFileName:, p_content => :content:, p_size => :size:);";
            var parameters = new QueryParameters
            {
                { "metafileId", DbType.Int32, metafileId },
                { "sourceFileName", DbType.String, sourceFileName },
                { "targetFileName", DbType.String, targetFileName },
                { "content", DbType.Binary, content },
                { "size", DbType.Int32, size }
            };
            db.ExecuteCommand(nameof(CED_UpdateProfileMetaFile), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Identifies the meta file by metafileId alone, without profileId, so the id returned by
        /// CED_AddProfileMetaFile is enough to delete it.
        /// </summary>
        public static void CED_DeleteProfileMetaFile(this DbSession db, int metafileId)
        {
            const string MSSQL = "exec dbo.prDeleteProfileMetaFile @p_metafileId = :metafileId:";
            const string PGSQL = "exec md_display.prDeleteProfileMetaFile(p_metafileId => :metafileId:);";
            var parameters = new QueryParameters
            {
                { "metafileId", DbType.Int32, metafileId }
            };
            db.ExecuteCommand(nameof(CED_DeleteProfileMetaFile), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Another untyped read keyed by profileId; the executor decides how to read the rows it
        /// gets.
        /// </summary>
        public static T CED_GetProfileUsers<T>(this DbSession db, int profileId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProfileUsers @p_profileId = :profileId:";
            const string PGSQL = "exec md_display.prGetProfileUsers(p_profileId => :profileId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "profileId", DbType.Int32, profileId }
            };
            return executor(db.CreateQuery(nameof(CED_GetProfileUsers), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A typed read of one meta file, keyed by metafileId, whose rows come back as
        /// DtoCED_GetProfileMetaFileContent; the PGSQL text again adds the cr =&gt; :pCr: argument.
        /// </summary>
        public static T CED_GetProfileMetaFileContent<T>(this DbSession db, int metafileId, Func<IDbQuery<DtoCED_GetProfileMetaFileContent>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetProfileMetaFileContent @p_metafileId = :metafileId:";
            const string PGSQL = "exec md_display.prGetProfileMetaFileContent(p_metafileId => :metafileId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "metafileId", DbType.Int32, metafileId }
            };
            return executor(db.CreateQuery<DtoCED_GetProfileMetaFileContent>(nameof(CED_GetProfileMetaFileContent), MSSQL, PGSQL, parameters));
        }
    }
}
