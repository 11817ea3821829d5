/*
 * Signs a version or a file on the server with a client's certificate. SignObjectStrong and
 * SignFileStrong both call Sign with exactly one of the two ids set. Sign reads the current
 * signature and the signed content through DigitalSignatureSystem, adds one CMS signer and hands
 * the encoded CMS back to DigitalSignatureSystem for storage. TryGetFileContent reads a file's
 * content straight from the database.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Усиленная подпись на сервере сертификатом клиента (PKCS#12 с закрытым ключом и его паролем): подписант CMS над
   /// содержимым версии или файла (UserName=, FullUsrName= пользователя сессии, Pattern= роли подписи и время подписи)
   /// добавляется к усиленной подписи, что уже есть, и записывается через DigitalSignatureSystem.
   /// </summary>
   internal class CryptoSignSystem : ServiceComponentBase, ICryptoSignContract
   {
      private readonly DigitalSignatureSystem _signatures;

      public CryptoSignSystem( DbSessionProvider dbSessionProvider, DigitalSignatureSystem signatures )
         : base( dbSessionProvider )
      {
         _signatures = signatures;
      }

      public bool SignObjectStrong( int objectId, byte[] certificateData, string certificatePassword, string signRoleName, out string errorMessage ) =>
         Sign( objectId, null, certificateData, certificatePassword, signRoleName, out errorMessage );

      public bool SignFileStrong( int fileId, byte[] certificateData, string certificatePassword, string signRoleName, out string errorMessage ) =>
         Sign( null, fileId, certificateData, certificatePassword, signRoleName, out errorMessage );

      public bool TryGetFileContent( int fileId, out byte[] fileContent )
      {
         // No row gives null, so the method answers false; a null column gives an empty array, so
         // an empty content still counts as found.
         fileContent = DbLoodsmanSession.SIGN_GetContent( db, null, fileId, q => q.ExecuteReader( r => !r.Read() ? null : r.IsDBNull( 0 ) ? [] : (byte[])r.GetValue( 0 ) ) );
         return fileContent != null;
      }

      /// <summary> A message of the cryptography answers false. </summary>
      private bool Sign( int? version, int? file, byte[] certificateData, string password, string role, out string errorMessage )
      {
         errorMessage = null;
         try
         {
            using var certificate = X509CertificateLoader.LoadPkcs12( certificateData, password );
            var current = _signatures.CurrentSign( version, file );
            // Detached (true): the CMS keeps only the signatures, not the content, so the content
            // must be the same one the earlier signers signed.
            var cms = new SignedCms( new ContentInfo( _signatures.Content( version, file ) ), true );
            var signVersion = (int)SignVersion.Version2;
            // When a strong signature already exists, its stored form is decoded and its signature
            // version kept, so the new signer is added beside the existing ones; otherwise the CMS
            // starts empty in Version2.
            if (current?._SIGN_TYPE == (int)SignType.Strong)
            {
               signVersion = current._SIGN_VERSION;
               cms.Decode( DigitalSignatureSystem.Raw( current._SIGN, signVersion ) );
            }
            // The user's details are looked up by the name of the database session's current user.
            var user = DbLoodsmanSession.MD_GetInfoAboutUser( db, DbLoodsmanSession.MD_GetInfoAboutCurrentUser( db, Result.Single )._NAME, Result.Single );
            var signer = new CmsSigner( certificate );
            signer.SignedAttributes.Add( new Pkcs9DocumentDescription( "UserName=" + user._NAME ) );
            signer.SignedAttributes.Add( new Pkcs9DocumentDescription( "FullUsrName=" + user._FULLNAME ) );
            signer.SignedAttributes.Add( new Pkcs9DocumentDescription( "Pattern=" + role ) );
            signer.SignedAttributes.Add( new Pkcs9SigningTime( DateTime.UtcNow ) );
            cms.ComputeSignature( signer );
            // The current signature's skip-by-marker flag carries over; with no current signature
            // it is false.
            _signatures.SignStrong( version, file, DigitalSignatureSystem.Stored( cms.Encode(), signVersion ), role, false, signVersion,
               current?._SKIP_BY_MARKER ?? false );
            return true;
         }
         catch (CryptographicException ex)
         {
            // Only CryptographicException becomes false with its message; database and other
            // errors propagate to the caller.
            errorMessage = ex.Message;
            return false;
         }
      }
   }
}
