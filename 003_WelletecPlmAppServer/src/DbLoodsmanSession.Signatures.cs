/*
 * Wraps the signature stored procedures. Each method holds one MSSQL exec text and one PostgreSQL
 * exec text and passes both to DbSession under one set of parameter keys. Readers build an
 * IDbQuery with CreateQuery and hand it to the caller's executor, which runs it and decides what T
 * is. Writers run ExecuteCommand and return nothing. Every writer and three of the readers take
 * the same nullable version and file pair, so that pair selects one signature across SIGN_GetSign,
 * SIGN_SetSign, SIGN_AddSigner and SIGN_DelSigner.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/DigitalSignatureSystem and MainSystem/CryptoSignSystem (Database/signatures.sql): the
   /// signature of a version (file null) or of a file, its signers, the content it covers and the sign roles.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> One row, _CONTENT, the content signed; none when the version or file is not there. </summary>
      public static T SIGN_GetContent<T>(this DbSession db, int? version, int? file, Func<IDbQuery, T> executor)
      {
         // The :name: placeholders in both texts carry the keys of the parameters built below, so
         // a key and its placeholder must keep the same spelling. The PostgreSQL text also names a
         // cr => :pCr: argument that the parameters collection does not hold, as in each reader of
         // this class.
         const string MSSQL = "exec dbo.prGetSignContent @p_inIdVersion = :version:, @p_inIdFile = :file:";
         const string PGSQL = "exec dt_signs.prGetContent(p_inIdVersion => :version:, p_inIdFile => :file:, cr => :pCr:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, version }, { "file", DbType.Int32, file } };
         // The query is only built here; the executor both runs it and shapes the result, so it
         // must allow for the empty result the summary describes.
         return executor(db.CreateQuery(nameof(SIGN_GetContent), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Same call shape as SIGN_GetContent, but the query is typed with
      /// DtoDA_GetInfoAboutVersion_19, so the executor gets rows of that type instead of the
      /// untyped IDbQuery the other readers receive.
      /// </summary>
      public static T SIGN_GetSign<T>(this DbSession db, int? version, int? file, Func<IDbQuery<DtoDA_GetInfoAboutVersion_19>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSign @p_inIdVersion = :version:, @p_inIdFile = :file:";
         const string PGSQL = "exec dt_signs.prGetSign(p_inIdVersion => :version:, p_inIdFile => :file:, cr => :pCr:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, version }, { "file", DbType.Int32, file } };
         return executor(db.CreateQuery<DtoDA_GetInfoAboutVersion_19>(nameof(SIGN_GetSign), MSSQL, PGSQL, parameters));
      }

      /// <summary> _USER_ID, _USER_NAME, _USER_FULLNAME, _ROLE, _DATE, _SIGN_TYPE. </summary>
      public static T SIGN_GetSigners<T>(this DbSession db, int? version, int? file, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSigners @p_inIdVersion = :version:, @p_inIdFile = :file:";
         const string PGSQL = "exec dt_signs.prGetSigners(p_inIdVersion => :version:, p_inIdFile => :file:, cr => :pCr:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, version }, { "file", DbType.Int32, file } };
         return executor(db.CreateQuery(nameof(SIGN_GetSigners), MSSQL, PGSQL, parameters));
      }

      public static void SIGN_SetSign(this DbSession db, int? version, int? file, int signType, int signVersion, byte[] sign, bool skipByMarker, bool clearSigners)
      {
         // signType and signVersion go as Int32, the signature bytes as Binary, and skipByMarker
         // and clearSigners as Booleans bound by name to p_biSkipByMarker and p_biClearSigners.
         // Nothing is returned, so a caller that needs the stored result reads it back with
         // SIGN_GetSign.
         const string MSSQL = "exec dbo.prSetSign @p_inIdVersion = :version:, @p_inIdFile = :file:, @p_inSignType = :type:, @p_inSignVersion = :signVersion:, @p_binSign = :sign:, @p_biSkipByMarker = :skip:, @p_biClearSigners = :clear:";
         const string PGSQL = "exec dt_signs.prSetSign(p_inIdVersion => :version:, p_inIdFile => :file:, p_inSignType => :type:, p_inSignVersion => :signVersion:, p_binSign => :sign:, p_biSkipByMarker => :skip:, p_biClearSigners => :clear:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "file", DbType.Int32, file },
            { "type", DbType.Int32, signType },
            { "signVersion", DbType.Int32, signVersion },
            { "sign", DbType.Binary, sign },
            { "skip", DbType.Boolean, skipByMarker },
            { "clear", DbType.Boolean, clearSigners }
         };
         db.ExecuteCommand(nameof(SIGN_SetSign), MSSQL, PGSQL, parameters);
      }

      /// <summary> userName null: the session's user; fullName null: as the users hold it; date null: now (a UTC date is kept local). </summary>
      public static void SIGN_AddSigner(this DbSession db, int? version, int? file, string role, string userName, string fullName, DateTime? date)
      {
         const string MSSQL = "exec dbo.prAddSigner @p_inIdVersion = :version:, @p_inIdFile = :file:, @p_stRole = :role:, @p_stUserName = :user:, @p_stFullName = :fullName:, @p_dtDate = :date:";
         const string PGSQL = "exec dt_signs.prAddSigner(p_inIdVersion => :version:, p_inIdFile => :file:, p_stRole => :role:, p_stUserName => :user:, p_stFullName => :fullName:, p_dtDate => :date:);";
         // Only a UTC date is converted: it is moved to the host's local clock and marked
         // Unspecified, while Local, Unspecified and null dates pass unchanged. For example, 12:00
         // UTC on a host at UTC+3 is sent as 15:00 with no kind.
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "file", DbType.Int32, file },
            { "role", DbType.String, role },
            { "user", DbType.String, userName },
            { "fullName", DbType.String, fullName },
            { "date", DbType.DateTime2, date?.Kind == DateTimeKind.Utc ? DateTime.SpecifyKind(date.Value.ToLocalTime(), DateTimeKind.Unspecified) : date }
         };
         db.ExecuteCommand(nameof(SIGN_AddSigner), MSSQL, PGSQL, parameters);
      }

      /// <summary> userName and role null: any; the signature goes with its last signer. </summary>
      public static void SIGN_DelSigner(this DbSession db, int? version, int? file, string userName, string role)
      {
         // Nothing is returned about which or how many signers went, so a caller that needs that
         // must read SIGN_GetSigners around the call.
         const string MSSQL = "exec dbo.prDelSigner @p_inIdVersion = :version:, @p_inIdFile = :file:, @p_stUserName = :user:, @p_stRole = :role:";
         const string PGSQL = "exec dt_signs.prDelSigner(p_inIdVersion => :version:, p_inIdFile => :file:, p_stUserName => :user:, p_stRole => :role:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "file", DbType.Int32, file },
            { "user", DbType.String, userName },
            { "role", DbType.String, role }
         };
         db.ExecuteCommand(nameof(SIGN_DelSigner), MSSQL, PGSQL, parameters);
      }

      /// <summary> ids: four big-endian bytes each; _ID_OBJECT, _SIGN_TYPE, _SIGN_VERSION of the signed ones. </summary>
      public static T SIGN_GetSignsForVersions<T>(this DbSession db, byte[] ids, Func<IDbQuery, T> executor)
      {
         // The whole batch of versions travels as one Binary value, so one call covers every id.
         // Only the signed versions come back as rows.
         const string MSSQL = "exec dbo.prGetSignsForVersions @p_binIds = :ids:";
         const string PGSQL = "exec dt_signs.prGetSignsForVersions(p_binIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(SIGN_GetSignsForVersions), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, ids } }));
      }

      /// <summary> userName null: all the sign roles; else those of the user's posts. </summary>
      public static T SIGN_GetSignRoles<T>(this DbSession db, string userName, Func<IDbQuery, T> executor)
      {
         // userName is the only argument; unlike the signature readers, it takes no version or
         // file.
         const string MSSQL = "exec dbo.prGetSignRoles @p_stUserName = :user:";
         const string PGSQL = "exec dt_signs.prGetSignRoles(p_stUserName => :user:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(SIGN_GetSignRoles), MSSQL, PGSQL, new QueryParameters { { "user", DbType.String, userName } }));
      }

      /// <summary> The user's sign roles that the type's state allows. </summary>
      public static T SIGN_GetAllowedSignRoles<T>(this DbSession db, string userName, string typeName, string stateName, Func<IDbQuery, T> executor)
      {
         // typeName and stateName are names, not ids, sent as strings beside the user name, so
         // they must be spelled as the database holds them.
         const string MSSQL = "exec dbo.prGetAllowedSignRoles @p_stUserName = :user:, @p_stTypeName = :type:, @p_stStateName = :state:";
         const string PGSQL = "exec dt_signs.prGetAllowedSignRoles(p_stUserName => :user:, p_stTypeName => :type:, p_stStateName => :state:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, userName }, { "type", DbType.String, typeName }, { "state", DbType.String, stateName } };
         return executor(db.CreateQuery(nameof(SIGN_GetAllowedSignRoles), MSSQL, PGSQL, parameters));
      }
   }
}
