/*
 * Signs object versions and their files, either simply, by storing a SHA-256 of the content, or
 * strongly, by storing a detached CMS that is first verified against that content. Checks
 * recompute the hash or re-verify the CMS, and return the signers in one fixed table layout. The
 * private helpers take a version id or a file id, with the other left null, and that choice picks
 * between object and file errors. Simple signing refuses to replace a strong signature. Deleting a
 * signer from a strong signature also removes the matching signer infos from the stored CMS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem.StrongSignServices;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Электронные подписи версий объектов и их файлов (Database/signatures.sql). Простая подпись хранит SHA-256 подписанного
   /// содержимого и подписантов (пользователь сессии в своей роли подписи); усиленная — CMS без содержимого над тем же
   /// содержимым, её подписанты берутся из CMS, а проверяет её служба StrongSignServices (версия 3 — ГОСТ, иначе RSA).
   /// </summary>
   internal class DigitalSignatureSystem : ServiceComponentBase, IDigitalSignatureContract
   {
      public DigitalSignatureSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary>
      /// A null file id makes the helpers act on the version's signature.
      /// </summary>
      public void SignObjectSimple( int objId, string role, bool rewrite ) => SignSimple( objId, null, role, rewrite );

      /// <summary>
      /// The document id, stored file name and local name are first resolved to a registered file
      /// id, which throws if no file matches.
      /// </summary>
      public void SignFileSimple( int docId, string fileName, string localname, string role, bool rewrite ) =>
         SignSimple( null, FileId( docId, fileName, localname ), role, rewrite );

      /// <summary>
      /// Strong signatures from clients are always checked and stored as Version2, with the
      /// skip-by-marker flag off.
      /// </summary>
      public void SignObjectStrong( int objId, byte[] sign, string role, bool rewrite ) =>
         SignStrong( objId, null, sign, role, rewrite, (int)SignVersion.Version2, false );

      public void SignFileStrong( int fileId, byte[] sign, string role, bool rewrite ) =>
         SignStrong( null, fileId, sign, role, rewrite, (int)SignVersion.Version2, false );

      /// <summary>
      /// The boolean check result is returned as 1 or 0.
      /// </summary>
      public int CheckFileSignSimple( int docId, string fileName, string localname ) =>
         CheckSimple( null, FileId( docId, fileName, localname ) ) ? 1 : 0;

      /// <summary>
      /// The raw option ints are wrapped in StrongSignOptions, and these options apply only when
      /// the current signature is strong.
      /// </summary>
      public TableResult CheckFileSign( int docId, string filename, string localname, int options, int revocationMode, int revocationFlag, int verificationFlags ) =>
         Check( null, FileId( docId, filename, localname ), new StrongSignOptions( (CheckSignOptions)options, revocationMode, revocationFlag, verificationFlags ) );

      public int CheckObjectSignSimple( int objId ) => CheckSimple( objId, null ) ? 1 : 0;

      public TableResult CheckObjectSign( int versionId, int options, int revocationMode, int revocationFlag, int verificationFlags ) =>
         Check( versionId, null, new StrongSignOptions( (CheckSignOptions)options, revocationMode, revocationFlag, verificationFlags ) );

      /// <summary>
      /// Roles are looked up by the name of the user of the current session.
      /// </summary>
      public TableResult GetSignRolesByUser() =>
         DbLoodsmanSession.SIGN_GetSignRoles<TableResult>( db, DbLoodsmanSession.MD_GetInfoAboutCurrentUser( db, Result.Single )._NAME, MethodResult );

      public TableResult GetFileSigners( int fileId ) => DbLoodsmanSession.SIGN_GetSigners<TableResult>( db, null, fileId, MethodResult );

      public TableResult GetObjectSigners( int objId ) => DbLoodsmanSession.SIGN_GetSigners<TableResult>( db, objId, null, MethodResult );

      public TableResult GetSignRoles() => DbLoodsmanSession.SIGN_GetSignRoles<TableResult>( db, null, MethodResult );

      /// <summary> A strong signature whose signers sign in the roles the signature names. </summary>
      public void SignObject( int inIdVersion, byte[] vaSign ) => SignObjectStrong( inIdVersion, vaSign, null, true );

      /// <summary>
      /// A null role skips the role checks in SignStrong, and rewrite true lets it replace an
      /// existing signature.
      /// </summary>
      public void SignFile( int inIdFile, byte[] vaSign ) => SignFileStrong( inIdFile, vaSign, null, true );

      public TableResult GetFileSigns( int inIdFile ) => DbLoodsmanSession.SIGN_GetSign<TableResult>( db, null, inIdFile, MethodResult );

      /// <summary> The content that a signature of the version covers (every content version has the same form). </summary>
      public TableResult GetObject( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams )
      {
         // A version id of 0 makes the method find the version by type, product and version number
         // instead.
         var id = inIdVersion != 0 ? inIdVersion : DbLoodsmanSession.FILES_FindVersion( db, stTypeName, stProductName, stVersionNumber );
         return DbLoodsmanSession.SIGN_GetContent<TableResult>( db, id, null, MethodResult );
      }

      /// <summary> The sign roles of the user's posts and groups that the type's state allows. </summary>
      public TableResult GetAllowedSignRoles( string userName, string typeName, string stateName ) =>
         DbLoodsmanSession.SIGN_GetAllowedSignRoles<TableResult>( db, userName, typeName, stateName, MethodResult );

      /// <summary>
      /// A null id array is sent as an empty one.
      /// </summary>
      public TableResult GetInfoAboutSignForObjects( int[] ids ) =>
         DbLoodsmanSession.SIGN_GetSignsForVersions<TableResult>( db, ConvertEx.ToBigEndian( ids ?? [] ), MethodResult );

      /// <summary>
      /// Loading through this overload keeps the skip-by-marker flag off.
      /// </summary>
      public void LoadStrongObjectSign( int objectId, int signVersion, byte[] sign ) => LoadStrongObjectSign( objectId, signVersion, sign, false );

      public void LoadSimpleObjectSign( int objectId, int signVersion, byte[] sign, object[] signers ) =>
         LoadSimpleObjectSign( objectId, signVersion, sign, signers, false );

      /// <summary>
      /// Loaded strong signatures still pass the full CMS verification, but they keep the given
      /// signVersion instead of Version2.
      /// </summary>
      public void LoadStrongFileSign( int fileId, int signVersion, byte[] sign ) => SignStrong( null, fileId, sign, null, true, signVersion, false );

      /// <summary>
      /// Loaded simple signatures are stored as given, with no hash computed from the content.
      /// </summary>
      public void LoadSimpleFileSign( int fileId, int signVersion, byte[] sign, object[] signers ) => LoadSimple( null, fileId, signVersion, sign, signers, false );

      public void LoadStrongObjectSign( int objectId, int signVersion, byte[] sign, bool skipByMarker ) =>
         SignStrong( objectId, null, sign, null, true, signVersion, skipByMarker );

      public void LoadSimpleObjectSign( int objectId, int signVersion, byte[] sign, object[] signers, bool skipByMarker ) =>
         LoadSimple( objectId, null, signVersion, sign, signers, skipByMarker );

      public void DelObjectSigner( int objectId, string userLogin, string signRoleName ) => DelSigner( objectId, null, userLogin, signRoleName );

      public void DelFileSigner( int fileId, string userLogin, string signRoleName ) => DelSigner( null, fileId, userLogin, signRoleName );

      /// <summary> The content a signature of the version (file null) or the file covers. </summary>
      internal byte[] Content( int? version, int? file ) =>
         DbLoodsmanSession.SIGN_GetContent( db, version, file, q => q.ExecuteReader( r => !r.Read() ? null : r.IsDBNull( 0 ) ? [] : (byte[])r.GetValue( 0 ) ) )
         ?? (file == null ? Error.ThrowObjectNotExistsOrUnavailable( version.Value ) : Error.ThrowFileNotFound( file.ToString() ));

      /// <summary>
      /// Yields null when the version or file has no signature row, and callers use that null as
      /// "not signed".
      /// </summary>
      internal DtoDA_GetInfoAboutVersion_19 CurrentSign( int? version, int? file ) =>
         DbLoodsmanSession.SIGN_GetSign( db, version, file, Result.SingleOrDefault );

      /// <summary> The signature as the CMS encodes it (version 1 keeps it as Base64 text). </summary>
      internal static byte[] Raw( byte[] sign, int signVersion ) =>
         signVersion == (int)SignVersion.Version1 ? Convert.FromBase64String( Encoding.ASCII.GetString( sign ) ) : sign;

      /// <summary>
      /// Reverses Raw: Version1 is stored as the ASCII bytes of the Base64 text, and every other
      /// version stores the CMS bytes unchanged. A Version1 value that goes through Raw and then
      /// Stored comes back byte for byte.
      /// </summary>
      internal static byte[] Stored( byte[] raw, int signVersion ) =>
         signVersion == (int)SignVersion.Version1 ? Encoding.ASCII.GetBytes( Convert.ToBase64String( raw ) ) : raw;

      /// <summary>
      /// Version3 goes to the GOST service and all other versions go to the RSA service. Signing
      /// passes null options, while checks pass the caller's options.
      /// </summary>
      private static StrongSign Verify( byte[] sign, byte[] content, int signVersion, StrongSignOptions options ) =>
         signVersion == (int)SignVersion.Version3
            ? new GostStrongSignService().GetStrongSign( sign, content, (SignVersion)signVersion, false, options )
            : new RsaStrongSignService().GetStrongSign( sign, content, (SignVersion)signVersion, false, options );

      private int FileId( int docId, string fileName, string localname )
      {
         // The local name and the file name are combined, and their split into file name and
         // directory is used for the lookup.
         var path = new FilePath( localname, fileName );
         // Only the first match is used.
         var file = DbLoodsmanSession.FILES_FindFile( db, 0, docId, path.Filename, path.Directory, Result.List ).FirstOrDefault();
         // A missing row and a row without a file id both end in the not-registered error.
         if (file?._ID_FILE == null)
            Error.ThrowFileNotRegistered( path.ToString() );
         return file._ID_FILE.Value;
      }

      /// <summary>
      /// Roles are compared without regard to case, so "Approver" matches a stored "APPROVER".
      /// </summary>
      private bool HasRole( int? version, int? file, string role ) =>
         DbLoodsmanSession.SIGN_GetSigners( db, version, file, Result.Table ).Rows.Cast<DataRow>()
            .Any( r => string.Equals( r["_ROLE"] as string, role, StringComparison.OrdinalIgnoreCase ) );

      private void ThrowIfSigned( int? version, int? file, string role, bool rewrite )
      {
         // Nothing is checked when rewrite is true. The discard only lets the error helpers, which
         // return a value, be used in a conditional expression.
         if (!rewrite && HasRole( version, file, role ))
            _ = file == null ? Error.ThrowObjectAlreadySignWithSignRole() : Error.ThrowFileAlreadySignWithSignRole();
      }

      private void SignSimple( int? version, int? file, string role, bool rewrite )
      {
         // A strong signature can never be replaced by a simple one, even when rewrite is set.
         if (CurrentSign( version, file )?._SIGN_TYPE == (int)SignType.Strong)
            Error.ThrowCantOverrideStrongSign();
         ThrowIfSigned( version, file, role, rewrite );
         // Content throws if the version or file is missing, and it does so before any database
         // write. The hash covers exactly the content that SIGN_GetContent returns.
         var hash = SHA256.HashData( Content( version, file ) );
         // Removes every signer of this role, for any user, so signing again in the role replaces
         // the old entry instead of adding a duplicate.
         DbLoodsmanSession.SIGN_DelSigner( db, version, file, null, role );
         // The existing skip-by-marker flag is carried over to the new signature, and it is false
         // when there was no signature before.
         var skip = CurrentSign( version, file )?._SKIP_BY_MARKER ?? false;
         DbLoodsmanSession.SIGN_SetSign( db, version, file, (int)SignType.Simple, (int)SignVersion.Version2, hash, skip, false );
         // Only the role is passed, and user, full name and date are left null.
         DbLoodsmanSession.SIGN_AddSigner( db, version, file, role, null, null, null );
      }

      internal void SignStrong( int? version, int? file, byte[] sign, string role, bool rewrite, int signVersion, bool skipByMarker )
      {
         StrongSign result;
         try
         {
            // The signature is verified against the current content before anything is stored, so
            // an invalid CMS leaves the database untouched.
            result = Verify( sign, Content( version, file ), signVersion, null );
         }
         catch (Exception ex) when (ex is CryptographicException or FormatException)
         {
            Error.ThrowStrongSignIsNotValid( ex.Message );
            // The return only satisfies definite assignment of result, because the error helper is
            // an ordinary call.
            return;
         }
         if (!result.IsValid)
            Error.ThrowStrongSignIsNotValid( result.ValidMessage );
         // With no role given, the signature is stored whatever roles its signers have, and no
         // duplicate-role check is made.
         if (!string.IsNullOrEmpty( role ))
         {
            // At least one CMS signer must carry the requested role.
            if (!result.SignersInfo.Any( s => string.Equals( s.SignRole, role, StringComparison.OrdinalIgnoreCase ) ))
               Error.ThrowSignDoesNotContainSignRole( role );
            ThrowIfSigned( version, file, role, rewrite );
         }
         // The given bytes are stored unchanged, and the signer rows then come from the CMS and
         // not from the session.
         DbLoodsmanSession.SIGN_SetSign( db, version, file, (int)SignType.Strong, signVersion, sign, skipByMarker, true );
         foreach (var signer in result.SignersInfo)
            DbLoodsmanSession.SIGN_AddSigner( db, version, file, signer.SignRole, signer.UserName, signer.UserFullName, signer.SignDateTime );
      }

      /// <summary> signers: rows of login, full name, sign role and date. </summary>
      private void LoadSimple( int? version, int? file, int signVersion, byte[] sign, object[] signers, bool skipByMarker )
      {
         if (CurrentSign( version, file )?._SIGN_TYPE == (int)SignType.Strong)
            Error.ThrowCantOverrideStrongSign();
         // Called only to throw when the version or file does not exist; the content itself is not
         // used.
         Content( version, file );
         DbLoodsmanSession.SIGN_SetSign( db, version, file, (int)SignType.Simple, signVersion, sign, skipByMarker, true );
         // Each signer is an object array of login, full name, role and date, in that order. A
         // null date stays null, and a null signers array adds nobody.
         foreach (var signer in (signers ?? []).Cast<object[]>())
            DbLoodsmanSession.SIGN_AddSigner( db, version, file, signer[2] as string, signer[0] as string, signer[1] as string,
               signer[3] == null ? null : Convert.ToDateTime( signer[3] ) );
      }

      private bool CheckSimple( int? version, int? file )
      {
         var sign = CurrentSign( version, file );
         // The result is false when there is no signature, when it is strong, or when no hash is
         // stored. It is also false when the content changed after signing, because the recomputed
         // hash then differs.
         return sign?._SIGN_TYPE == (int)SignType.Simple && sign._SIGN != null
            && SHA256.HashData( Content( version, file ) ).AsSpan().SequenceEqual( sign._SIGN );
      }

      /// <summary> The signers with the result of the check: a strong signature's as the CMS holds them. </summary>
      private TableResult Check( int? version, int? file, StrongSignOptions options )
      {
         // Both kinds of signature fill one schema. Simple rows set only the first seven columns
         // and leave the certificate columns empty.
         var table = new DataTable();
         foreach (var (name, type) in new (string, Type)[] { ("_SIGN_TYPE", typeof( int )), ("_SIGN_VERSION", typeof( int )), ("_IS_VALID", typeof( int )),
            ("_USER_NAME", typeof( string )), ("_USER_FULLNAME", typeof( string )), ("_ROLE", typeof( string )), ("_DATE", typeof( DateTime )),
            ("_ISSUER_NAME", typeof( string )), ("_VALID_TO", typeof( DateTime )), ("_SERIAL_NUMBER", typeof( string )),
            ("_CHAIN_STATUS", typeof( int )), ("_CERTIFICATE", typeof( byte[] )) })
            table.Columns.Add( name, type );
         var sign = CurrentSign( version, file );
         // Each CMS signer gets its own row with its own validity, and a failure to decode ends in
         // the check-error exception instead of a table.
         if (sign?._SIGN_TYPE == (int)SignType.Strong)
         {
            StrongSign result;
            try
            {
               result = Verify( sign._SIGN, Content( version, file ), sign._SIGN_VERSION, options );
            }
            catch (Exception ex) when (ex is CryptographicException or FormatException)
            {
               return Error.ThrowErrorCheckStrongSign();
            }
            // A missing ValidTo or certificate is written as DBNull so that the typed columns
            // accept it.
            foreach (var s in result.SignersInfo)
               table.Rows.Add( (int)SignType.Strong, sign._SIGN_VERSION, s.IsValid ? 1 : 0, s.UserName, s.UserFullName, s.SignRole, s.SignDateTime,
                  s.IssuerName, (object)s.ValidTo ?? DBNull.Value, s.SerialNumber, s.ChainStatus, (object)s.Certificate ?? DBNull.Value );
         }
         else if (sign != null)
         {
            // One hash comparison decides the validity shown on every simple signer row.
            var valid = CheckSimple( version, file ) ? 1 : 0;
            foreach (DataRow r in DbLoodsmanSession.SIGN_GetSigners( db, version, file, Result.Table ).Rows)
               table.Rows.Add( (int)SignType.Simple, sign._SIGN_VERSION, valid, r["_USER_NAME"], r["_USER_FULLNAME"], r["_ROLE"], r["_DATE"] );
         }
         // With no signature at all, the table is returned with its columns and no rows.
         return MethodResultSerializer.SerializeTable( table );
      }

      /// <summary> A strong signature loses the user's signatures in the role from its CMS too. </summary>
      private void DelSigner( int? version, int? file, string userLogin, string role )
      {
         // A null login or role matches any user or role in both the CMS pass and the database
         // delete.
         var sign = CurrentSign( version, file );
         if (sign?._SIGN_TYPE == (int)SignType.Strong)
         {
            var content = Content( version, file );
            // The signer list from verification is indexed in step with the CMS signer infos that
            // are removed below.
            var signers = Verify( sign._SIGN, content, sign._SIGN_VERSION, null ).SignersInfo;
            // The content is detached, so the decoded CMS needs the same content that was signed.
            var cms = new SignedCms( new ContentInfo( content ), true );
            cms.Decode( Raw( sign._SIGN, sign._SIGN_VERSION ) );
            // The loop walks from the end so that each removal does not shift the indices that are
            // still to be visited.
            for (var i = signers.Length - 1; i >= 0; i--)
               if ((userLogin == null || string.Equals( signers[i].UserName, userLogin, StringComparison.OrdinalIgnoreCase ))
                   && (role == null || string.Equals( signers[i].SignRole, role, StringComparison.OrdinalIgnoreCase )))
                  cms.RemoveSignature( i );
            // The reduced CMS is written back only when signers remain; otherwise the stored
            // signature is left unchanged here.
            if (cms.SignerInfos.Count > 0)
               DbLoodsmanSession.SIGN_SetSign( db, version, file, (int)SignType.Strong, sign._SIGN_VERSION, Stored( cms.Encode(), sign._SIGN_VERSION ),
                  sign._SKIP_BY_MARKER, false );
         }
         // The signer rows are removed for both kinds of signature, using the same login and role
         // filter.
         DbLoodsmanSession.SIGN_DelSigner( db, version, file, userLogin, role );
      }
   }
}
