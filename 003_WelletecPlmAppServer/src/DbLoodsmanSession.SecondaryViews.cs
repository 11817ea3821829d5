/*
 * Extension methods on DbSession that store and look up alternative views of documents and links,
 * view locks and presentations through the dt_altviews procedures. Each method that returns an int
 * runs a command at once and reads the pResult parameter. That parameter is declared with
 * ParameterDirection.Output and is marked out only in the MSSQL text. The readers instead build a
 * query and return whatever the caller's executor makes of it. ALTV_SaveView and ALTV_SaveLinkView
 * bind the same content, size, crc and timestamp set; they differ only in whether the target is a
 * document with a parent or a link.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/SecondaryViewSystem besides the PROC_GetAltView* of DbLoodsmanSession.cs: saving a
   /// document's view revision or a user's annotation, the document's latest view, the views of documents, the view's
   /// lock, the views of links and the presentations of business objects (dt_altviews).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> parent 0: a new view revision of the document; else the user's annotation of that revision. </summary>
      public static int ALTV_SaveView(this DbSession db, int document, int parent, string name, byte[] content, long size, long? crc,
         DateTime? created, DateTime? modified, DateTime? modifiedUtc)
      {
         // Nine inputs and one output follow the procedure's argument list, and each :name:
         // placeholder must have a key of the same name in the set below.
         const string MSSQL = "exec dbo.prSaveView @p_inIdDocument = :document:, @p_inIdParent = :parent:, @p_stName = :name:, @p_binContent = :content:, @p_inSize = :size:, @p_inCrc = :crc:, @p_dtCreated = :created:, @p_dtModified = :modified:, @p_dtModifiedUtc = :modifiedUtc:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_altviews.prSaveView(p_inIdDocument => :document:, p_inIdParent => :parent:, p_stName => :name:, p_binContent => :content:, p_inSize => :size:, p_inCrc => :crc:, p_dtCreated => :created:, p_dtModified => :modified:, p_dtModifiedUtc => :modifiedUtc:, p_inId => :pResult:);";
         // crc and the three timestamps are nullable and are bound even when null; size is passed
         // separately and is not computed from the content array here.
         var parameters = new QueryParameters
         {
            { "document", DbType.Int32, document },
            { "parent", DbType.Int32, parent },
            { "name", DbType.String, name },
            { "content", DbType.Binary, content },
            { "size", DbType.Int64, size },
            { "crc", DbType.Int64, crc },
            { "created", DbType.DateTime2, created },
            { "modified", DbType.DateTime2, modified },
            { "modifiedUtc", DbType.DateTime2, modifiedUtc },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The result of ExecuteCommand carries the output values, and pResult is read as an int:
         // the id the procedure returns for the saved revision or annotation.
         return db.ExecuteCommand(nameof(ALTV_SaveView), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The document's latest view revision; 0 for none. </summary>
      public static int ALTV_GetRootView(this DbSession db, int document)
      {
         const string MSSQL = "exec dbo.prGetRootView @p_inIdDocument = :document:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_altviews.prGetRootView(p_inIdDocument => :document:, p_inId => :pResult:);";
         var parameters = new QueryParameters
         {
            { "document", DbType.Int32, document },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // No rows are read; the answer is the single int the procedure writes into pResult.
         return db.ExecuteCommand(nameof(ALTV_GetRootView), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> ids: the documents, four big-endian bytes each; their latest views (_REVISION_ID, _DOC_ID, _EXT). </summary>
      public static T ALTV_GetInfoAboutViews<T>(this DbSession db, byte[] ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutViews @p_binIds = :ids:";
         const string PGSQL = "exec dt_altviews.prGetInfoAboutViews(p_binIds => :ids:, cr => :pCr:);";
         // The caller packs the array before the call. For example, documents 1 and 258 become the
         // eight bytes 00 00 00 01 00 00 01 02, and the array is bound whole as one Binary value.
         var parameters = new QueryParameters { { "ids", DbType.Binary, ids } };
         // The rows carry the columns named in the summary and are read by the executor through an
         // untyped query.
         return executor(db.CreateQuery(nameof(ALTV_GetInfoAboutViews), MSSQL, PGSQL, parameters));
      }

      /// <summary> The link's view written anew; its id, 0 when there is no such link. </summary>
      public static int ALTV_SaveLinkView(this DbSession db, int link, string name, byte[] content, long size, long? crc,
         DateTime? created, DateTime? modified, DateTime? modifiedUtc)
      {
         const string MSSQL = "exec dbo.prSaveLinkView @p_inIdLink = :link:, @p_stName = :name:, @p_binContent = :content:, @p_inSize = :size:, @p_inCrc = :crc:, @p_dtCreated = :created:, @p_dtModified = :modified:, @p_dtModifiedUtc = :modifiedUtc:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_altviews.prSaveLinkView(p_inIdLink => :link:, p_stName => :name:, p_binContent => :content:, p_inSize => :size:, p_inCrc => :crc:, p_dtCreated => :created:, p_dtModified => :modified:, p_dtModifiedUtc => :modifiedUtc:, p_inId => :pResult:);";
         // The parameter set matches ALTV_SaveView, except that the link id replaces the document
         // and parent pair.
         var parameters = new QueryParameters
         {
            { "link", DbType.Int32, link },
            { "name", DbType.String, name },
            { "content", DbType.Binary, content },
            { "size", DbType.Int64, size },
            { "crc", DbType.Int64, crc },
            { "created", DbType.DateTime2, created },
            { "modified", DbType.DateTime2, modified },
            { "modifiedUtc", DbType.DateTime2, modifiedUtc },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // A caller can tell a missing link from a saved view only by the 0 that comes back in
         // pResult.
         return db.ExecuteCommand(nameof(ALTV_SaveLinkView), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The view of the link, or (link 0) the link view id. </summary>
      public static T ALTV_GetLinkView<T>(this DbSession db, int link, int id, Func<IDbQuery<DtoALTV_LinkView>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkView @p_inIdLink = :link:, @p_inId = :id:";
         const string PGSQL = "exec dt_altviews.prGetLinkView(p_inIdLink => :link:, p_inId => :id:, cr => :pCr:);";
         var parameters = new QueryParameters { { "link", DbType.Int32, link }, { "id", DbType.Int32, id } };
         return executor(db.CreateQuery<DtoALTV_LinkView>(nameof(ALTV_GetLinkView), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Looks up a link view's content by its id and hands the typed query to the executor; the
      /// parameter set is built inline because id is the only input.
      /// </summary>
      public static T PROC_GetLinkAltViewContentById<T>(this DbSession db, int id, Func<IDbQuery<DtoPROC_GetLinkAltViewContentById>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkAltViewContentById @p_inId = :id:";
         const string PGSQL = "exec dt_altviews.prGetLinkAltViewContentById(p_inId => :id:, cr => :pCr:);";
         return executor(db.CreateQuery<DtoPROC_GetLinkAltViewContentById>(nameof(PROC_GetLinkAltViewContentById), MSSQL, PGSQL,
            new QueryParameters { { "id", DbType.Int32, id } }));
      }

      /// <summary> The version's latest view revision of that file type (the presentation's code); 0 for none. </summary>
      public static int ALTV_GetBoPresentation(this DbSession db, int version, string code)
      {
         const string MSSQL = "exec dbo.prGetBoPresentation @p_inIdVersion = :version:, @p_stCode = :code:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_altviews.prGetBoPresentation(p_inIdVersion => :version:, p_stCode => :code:, p_inId => :pResult:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "code", DbType.String, code },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The match comes back only through pResult, and no rows are returned.
         return db.ExecuteCommand(nameof(ALTV_GetBoPresentation), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// isLock true sets the document's view lock and false clears it, bound as Boolean to
      /// p_biLock. The call returns nothing, so it does not report the lock's earlier state.
      /// </summary>
      public static void ALTV_SetViewLock(this DbSession db, int document, bool isLock)
      {
         const string MSSQL = "exec dbo.prSetViewLock @p_inIdDocument = :document:, @p_biLock = :isLock:";
         const string PGSQL = "exec dt_altviews.prSetViewLock(p_inIdDocument => :document:, p_biLock => :isLock:);";
         var parameters = new QueryParameters { { "document", DbType.Int32, document }, { "isLock", DbType.Boolean, isLock } };
         db.ExecuteCommand(nameof(ALTV_SetViewLock), MSSQL, PGSQL, parameters);
      }
   }
}
