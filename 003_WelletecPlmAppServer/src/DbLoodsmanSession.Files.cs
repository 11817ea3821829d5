/*
 * Wraps the check-out procedures of the database as extension methods on DbSession. Each method
 * holds a SQL Server text and a PostgreSQL text that call the same procedure with the same :name:
 * placeholders, plus a QueryParameters list whose keys repeat those placeholders. Methods that
 * change state or return a single id run at once through ExecuteCommand, and those with an output
 * read it back under the key pResult. Methods that return rows only build a query with CreateQuery
 * and hand it to the caller's executor, which decides how the rows are read and what T is. Ids
 * pass between them: the project from FILES_CreateProject, the version from FILES_FindVersion and
 * the work file from FILES_AddWorkFile are what later calls take as project, version and id.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/FileSystem and MainSystem/CheckOutSystem: the work projects (check-outs) of users, the
   /// versions they hold, the work copies of the versions' files and the files themselves (dt_checkout, dt_objects.files).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Runs the procedure at once and returns the new project's id from the output parameter. The
      /// key pResult is named in both SQL texts, in the parameter list and in GetOutputParameter,
      /// so a rename must touch all four places.
      /// </summary>
      public static int FILES_CreateProject(this DbSession db, string description)
      {
         // Each :name: placeholder has an entry of the same key in the parameter list below. The
         // SQL Server text marks the result with out, while the PostgreSQL text passes it by name
         // only.
         const string MSSQL = "exec dbo.prCreateProject @p_stDescription = :description:, @p_inIdProject = :pResult: out";
         const string PGSQL = "exec dt_checkout.prCreateProject(p_stDescription => :description:, p_inIdProject => :pResult:);";
         var parameters = new QueryParameters
         {
            { "description", DbType.String, description },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(FILES_CreateProject), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Runs at once and returns nothing; the project is matched by its id, and the description
      /// string is passed as given.
      /// </summary>
      public static void FILES_RenameProject(this DbSession db, int project, string description)
      {
         const string MSSQL = "exec dbo.prRenameProject @p_inIdProject = :project:, @p_stDescription = :description:";
         const string PGSQL = "exec dt_checkout.prRenameProject(p_inIdProject => :project:, p_stDescription => :description:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "description", DbType.String, description }
         };
         db.ExecuteCommand(nameof(FILES_RenameProject), MSSQL, PGSQL, parameters);
      }

      /// <summary> projectId 0: the projects of the user (the session's user for an empty name). </summary>
      public static T FILES_GetProjects<T>(this DbSession db, int project, string user, Func<IDbQuery<DtoCOMM_GetCheckOutListNew>, T> executor)
      {
         // The PostgreSQL text alone binds a cr argument to :pCr:, which is not among the
         // parameters declared here; the SQL Server text has no such argument.
         const string MSSQL = "exec dbo.prGetProjects @p_inIdProject = :project:, @p_stUserName = :user:";
         const string PGSQL = "exec dt_checkout.prGetProjects(p_inIdProject => :project:, p_stUserName => :user:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "user", DbType.String, user }
         };
         // Nothing is read here: the query is built typed to DtoCOMM_GetCheckOutListNew rows and
         // handed to the executor, whose return value is passed back unchanged, so when and how
         // the rows are read is up to the caller.
         return executor(db.CreateQuery<DtoCOMM_GetCheckOutListNew>(nameof(FILES_GetProjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> The version of that type, product and number; 0 for none. </summary>
      public static int FILES_FindVersion(this DbSession db, string type, string product, string version)
      {
         // Type, product and version are all matched as strings; the id comes back through
         // pResult, and callers test it against 0 to tell that no version was found.
         const string MSSQL = "exec dbo.prFindVersion @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :pResult: out";
         const string PGSQL = "exec dt_checkout.prFindVersion(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :pResult:);";
         var parameters = new QueryParameters
         {
            { "type", DbType.String, type },
            { "product", DbType.String, product },
            { "version", DbType.String, version },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(FILES_FindVersion), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Returns, through the executor, rows typed DtoFiles_VersionLock for the one version id
      /// given; no reading happens in this method.
      /// </summary>
      public static T FILES_GetVersionLock<T>(this DbSession db, int version, Func<IDbQuery<DtoFiles_VersionLock>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionLock @p_inIdVersion = :version:";
         const string PGSQL = "exec dt_checkout.prGetVersionLock(p_inIdVersion => :version:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version }
         };
         return executor(db.CreateQuery<DtoFiles_VersionLock>(nameof(FILES_GetVersionLock), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Runs at once with no result; isRoot is sent as a Boolean beside the project and version
      /// ids.
      /// </summary>
      public static void FILES_AddToProject(this DbSession db, int project, int version, bool isRoot)
      {
         const string MSSQL = "exec dbo.prAddToProject @p_inIdProject = :project:, @p_inIdVersion = :version:, @p_biIsRoot = :isRoot:";
         const string PGSQL = "exec dt_checkout.prAddToProject(p_inIdProject => :project:, p_inIdVersion => :version:, p_biIsRoot => :isRoot:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "version", DbType.Int32, version },
            { "isRoot", DbType.Boolean, isRoot }
         };
         db.ExecuteCommand(nameof(FILES_AddToProject), MSSQL, PGSQL, parameters);
      }

      /// <summary> mode: 0 the versions of the project, 1 those of the other users' projects, 2 all. </summary>
      public static T FILES_GetLockedObjects<T>(this DbSession db, int project, int mode, Func<IDbQuery, T> executor)
      {
         // mode is passed as a plain Int32, so a value outside the 0 to 2 of the summary is not
         // stopped here and reaches the procedure as is.
         const string MSSQL = "exec dbo.prGetLockedObjects @p_inIdProject = :project:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_checkout.prGetLockedObjects(p_inIdProject => :project:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "mode", DbType.Int32, mode }
         };
         // Built with the untyped CreateQuery, so the executor reads the columns itself rather
         // than through a DTO.
         return executor(db.CreateQuery(nameof(FILES_GetLockedObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids: the versions, four big-endian bytes each; with through also those below them by links. </summary>
      public static T FILES_GetSavedObjects<T>(this DbSession db, int project, byte[] ids, bool through, Func<IDbQuery, T> executor)
      {
         // ids goes as one Binary value: for versions 5 and 300 it is the eight bytes 00 00 00 05
         // 00 00 01 2C, since 300 is 0x012C. through is sent as a Boolean.
         const string MSSQL = "exec dbo.prGetSavedObjects @p_inIdProject = :project:, @p_binIds = :ids:, @p_biThrough = :through:";
         const string PGSQL = "exec dt_checkout.prGetSavedObjects(p_inIdProject => :project:, p_binIds => :ids:, p_biThrough => :through:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "ids", DbType.Binary, ids },
            { "through", DbType.Boolean, through }
         };
         return executor(db.CreateQuery(nameof(FILES_GetSavedObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids: the versions, four big-endian bytes each (empty: all). </summary>
      public static T FILES_GetProjectFiles<T>(this DbSession db, int project, byte[] ids, Func<IDbQuery<DtoFiles_ProjectFile>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetProjectFiles @p_inIdProject = :project:, @p_binIds = :ids:";
         const string PGSQL = "exec dt_checkout.prGetProjectFiles(p_inIdProject => :project:, p_binIds => :ids:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "ids", DbType.Binary, ids }
         };
         // Rows come back typed DtoFiles_ProjectFile; the ids array is passed through unchanged,
         // with the same packing as in FILES_GetSavedObjects.
         return executor(db.CreateQuery<DtoFiles_ProjectFile>(nameof(FILES_GetProjectFiles), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids, fileIds: four big-endian bytes each; the work files written to the versions' files. </summary>
      public static T FILES_SubmitProject<T>(this DbSession db, int project, byte[] ids, byte[] fileIds, bool finalize, Func<IDbQuery<DtoFiles_ChangedFile>, T> executor)
      {
         // Both id arrays travel as separate Binary values in the same four-byte form: for version
         // 7 with work files 12 and 13, ids is 00 00 00 07 and fileIds is 00 00 00 0C 00 00 00 0D.
         const string MSSQL = "exec dbo.prSubmitProject @p_inIdProject = :project:, @p_binIds = :ids:, @p_binFileIds = :fileIds:, @p_biFinalize = :finalize:";
         const string PGSQL = "exec dt_checkout.prSubmitProject(p_inIdProject => :project:, p_binIds => :ids:, p_binFileIds => :fileIds:, p_biFinalize => :finalize:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "ids", DbType.Binary, ids },
            { "fileIds", DbType.Binary, fileIds },
            { "finalize", DbType.Boolean, finalize }
         };
         // Though this call changes the project, it goes through CreateQuery and the executor like
         // the reading methods. Its rows are typed DtoFiles_ChangedFile, the same type
         // FILES_CancelProject and FILES_ResetVersion return.
         return executor(db.CreateQuery<DtoFiles_ChangedFile>(nameof(FILES_SubmitProject), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes only the project id and a Boolean keepContext; as with the submit, its changed-file
      /// rows come back through the executor.
      /// </summary>
      public static T FILES_CancelProject<T>(this DbSession db, int project, bool keepContext, Func<IDbQuery<DtoFiles_ChangedFile>, T> executor)
      {
         const string MSSQL = "exec dbo.prCancelProject @p_inIdProject = :project:, @p_biKeepContext = :keepContext:";
         const string PGSQL = "exec dt_checkout.prCancelProject(p_inIdProject => :project:, p_biKeepContext => :keepContext:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "keepContext", DbType.Boolean, keepContext }
         };
         return executor(db.CreateQuery<DtoFiles_ChangedFile>(nameof(FILES_CancelProject), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Works on a single version rather than a project; through is the same Boolean switch that
      /// FILES_GetSavedObjects takes.
      /// </summary>
      public static T FILES_ResetVersion<T>(this DbSession db, int version, bool through, Func<IDbQuery<DtoFiles_ChangedFile>, T> executor)
      {
         const string MSSQL = "exec dbo.prResetVersion @p_inIdVersion = :version:, @p_biThrough = :through:";
         const string PGSQL = "exec dt_checkout.prResetVersion(p_inIdVersion => :version:, p_biThrough => :through:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "through", DbType.Boolean, through }
         };
         return executor(db.CreateQuery<DtoFiles_ChangedFile>(nameof(FILES_ResetVersion), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Runs at once with only the packed file ids, so no project is named; the ids use the same
      /// four bytes per id as the fileIds of FILES_SubmitProject.
      /// </summary>
      public static void FILES_DeleteProjectFiles(this DbSession db, byte[] fileIds)
      {
         const string MSSQL = "exec dbo.prDeleteProjectFiles @p_binFileIds = :fileIds:";
         const string PGSQL = "exec dt_checkout.prDeleteProjectFiles(p_binFileIds => :fileIds:);";
         var parameters = new QueryParameters
         {
            { "fileIds", DbType.Binary, fileIds }
         };
         db.ExecuteCommand(nameof(FILES_DeleteProjectFiles), MSSQL, PGSQL, parameters);
      }

      /// <summary> The file of a version as the project (0: none) sees it. </summary>
      public static T FILES_FindFile<T>(this DbSession db, int project, int version, string name, string path, Func<IDbQuery<DtoFiles_FoundFile>, T> executor)
      {
         // name and path are two separate strings, so a file is identified by both rather than by
         // one joined path; project 0 is passed like any other id.
         const string MSSQL = "exec dbo.prFindFile @p_inIdProject = :project:, @p_inIdVersion = :version:, @p_stName = :name:, @p_stPath = :path:";
         const string PGSQL = "exec dt_checkout.prFindFile(p_inIdProject => :project:, p_inIdVersion => :version:, p_stName => :name:, p_stPath => :path:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "version", DbType.Int32, version },
            { "name", DbType.String, name },
            { "path", DbType.String, path }
         };
         return executor(db.CreateQuery<DtoFiles_FoundFile>(nameof(FILES_FindFile), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Returns the new work file's id through pResult. That id is what FILES_SetWorkFileContent,
      /// FILES_RenameWorkFile and FILES_DeleteWorkFile take as id.
      /// </summary>
      public static int FILES_AddWorkFile(this DbSession db, int project, int version, int file, string name, string path)
      {
         const string MSSQL = "exec dbo.prAddWorkFile @p_inIdProject = :project:, @p_inIdVersion = :version:, @p_inIdFile = :file:, @p_stName = :name:, @p_stPath = :path:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_checkout.prAddWorkFile(p_inIdProject => :project:, p_inIdVersion => :version:, p_inIdFile => :file:, p_stName => :name:, p_stPath => :path:, p_inId => :pResult:);";
         var parameters = new QueryParameters
         {
            { "project", DbType.Int32, project },
            { "version", DbType.Int32, version },
            { "file", DbType.Int32, file },
            { "name", DbType.String, name },
            { "path", DbType.String, path },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(FILES_AddWorkFile), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// content, size and crc are separate arguments, so the bytes are neither measured nor
      /// checked here. The nullable size, crc and three dates are handed to QueryParameters as they
      /// are, and modified and modifiedUtc are both sent rather than one being derived from the
      /// other.
      /// </summary>
      public static void FILES_SetWorkFileContent(this DbSession db, int id, byte[] content, long? size, long? crc, DateTime? created, DateTime? modified, DateTime? modifiedUtc)
      {
         const string MSSQL = "exec dbo.prSetWorkFileContent @p_inId = :id:, @p_binContent = :content:, @p_inSize = :size:, @p_inCrc = :crc:, @p_dtCreated = :created:, @p_dtModified = :modified:, @p_dtModifiedUtc = :modifiedUtc:";
         const string PGSQL = "exec dt_checkout.prSetWorkFileContent(p_inId => :id:, p_binContent => :content:, p_inSize => :size:, p_inCrc => :crc:, p_dtCreated => :created:, p_dtModified => :modified:, p_dtModifiedUtc => :modifiedUtc:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id },
            { "content", DbType.Binary, content },
            { "size", DbType.Int64, size },
            { "crc", DbType.Int64, crc },
            { "created", DbType.DateTime2, created },
            { "modified", DbType.DateTime2, modified },
            { "modifiedUtc", DbType.DateTime2, modifiedUtc }
         };
         db.ExecuteCommand(nameof(FILES_SetWorkFileContent), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The name and the path change in one call; both are always sent, even when only one of them
      /// differs.
      /// </summary>
      public static void FILES_RenameWorkFile(this DbSession db, int id, string newName, string newPath)
      {
         const string MSSQL = "exec dbo.prRenameWorkFile @p_inId = :id:, @p_stNewName = :newName:, @p_stNewPath = :newPath:";
         const string PGSQL = "exec dt_checkout.prRenameWorkFile(p_inId => :id:, p_stNewName => :newName:, p_stNewPath => :newPath:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id },
            { "newName", DbType.String, newName },
            { "newPath", DbType.String, newPath }
         };
         db.ExecuteCommand(nameof(FILES_RenameWorkFile), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Runs at once for a single work file id; FILES_DeleteProjectFiles takes many packed ids
      /// instead.
      /// </summary>
      public static void FILES_DeleteWorkFile(this DbSession db, int id)
      {
         const string MSSQL = "exec dbo.prDeleteWorkFile @p_inId = :id:";
         const string PGSQL = "exec dt_checkout.prDeleteWorkFile(p_inId => :id:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id }
         };
         db.ExecuteCommand(nameof(FILES_DeleteWorkFile), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Checks a name and path without any project or version, and returns untyped rows to the
      /// executor.
      /// </summary>
      public static T FILES_CheckFileName<T>(this DbSession db, string name, string path, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prCheckFileName @p_stName = :name:, @p_stPath = :path:";
         const string PGSQL = "exec dt_checkout.prCheckFileName(p_stName => :name:, p_stPath => :path:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "name", DbType.String, name },
            { "path", DbType.String, path }
         };
         return executor(db.CreateQuery(nameof(FILES_CheckFileName), MSSQL, PGSQL, parameters));
      }

      /// <summary> The projects of a user whose description holds the filter (_ID, _NAME). </summary>
      public static T FILES_GetCheckOutsOfUser<T>(this DbSession db, string user, string filter, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetCheckOutsOfUser @p_stUserName = :user:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_checkout.prGetCheckOutsOfUser(p_stUserName => :user:, p_stFilter => :filter:, cr => :pCr:);";
         // The parameter list is written on one line but works like the multi-line ones: the keys
         // user and filter match the placeholders.
         var parameters = new QueryParameters { { "user", DbType.String, user }, { "filter", DbType.String, filter } };
         return executor(db.CreateQuery(nameof(FILES_GetCheckOutsOfUser), MSSQL, PGSQL, parameters));
      }

      /// <summary> The versions a project holds, with their type and state ids. </summary>
      public static T FILES_GetCheckOutLockedObjects<T>(this DbSession db, int project, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetCheckOutLockedObjects @p_inIdProject = :project:";
         const string PGSQL = "exec dt_checkout.prGetCheckOutLockedObjects(p_inIdProject => :project:, cr => :pCr:);";
         // The parameter list is built inline with the single key project.
         return executor(db.CreateQuery(nameof(FILES_GetCheckOutLockedObjects), MSSQL, PGSQL, new QueryParameters { { "project", DbType.Int32, project } }));
      }

      /// <summary> The content of the work copy with new content, else of the version's file; null when none is kept. </summary>
      /// <summary> The document type and link type that a file of the extension makes below the version (_DOC_TYPE, _LINK_TYPE). </summary>
      public static T FILES_GetFileDocumentRule<T>(this DbSession db, int version, string extension, Func<IDbQuery, T> executor)
      {
         // extension is passed as given, with no trimming or change of case, beside the version
         // id.
         const string MSSQL = "exec dbo.prGetFileDocumentRule @p_inIdVersion = :version:, @p_stExtension = :extension:";
         const string PGSQL = "exec dt_checkout.prGetFileDocumentRule(p_inIdVersion => :version:, p_stExtension => :extension:, cr => :pCr:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, version }, { "extension", DbType.String, extension } };
         return executor(db.CreateQuery(nameof(FILES_GetFileDocumentRule), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Unlike the other row methods, it reads the query itself and takes no executor.
      /// </summary>
      public static byte[] FILES_GetFileContent(this DbSession db, int workId, int fileId)
      {
         const string MSSQL = "exec dbo.prGetFileContent @p_inIdWork = :work:, @p_inIdFile = :file:";
         const string PGSQL = "exec dt_checkout.prGetFileContent(p_inIdWork => :work:, p_inIdFile => :file:, cr => :pCr:);";
         var parameters = new QueryParameters { { "work", DbType.Int32, workId }, { "file", DbType.Int32, fileId } };
         // Reads only the first column of the first row: no row, or a database null there, gives
         // null; otherwise the value is cast to byte[]. For a row holding three bytes, the result
         // is that three-byte array, and any further rows or columns are ignored.
         return db.CreateQuery(nameof(FILES_GetFileContent), MSSQL, PGSQL, parameters)
            .ExecuteReader(reader => reader.Read() && !reader.IsDBNull(0) ? (byte[])reader.GetValue(0) : null);
      }
   }
}
