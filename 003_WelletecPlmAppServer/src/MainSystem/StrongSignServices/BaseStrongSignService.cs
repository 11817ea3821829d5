/*
 * Checks a CMS signature over supplied content and reports whether it is valid, along with details
 * for each signer. GetStrongSign stores the version and options in fields. It then has the
 * subclass create and decode the signed message, run the strength check and list the signers.
 * ExtractSigner, available to subclasses, reads those fields, so it only gives current values when
 * reached during a GetStrongSign call.
 */
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;



namespace Welletec.Plm.AppServer.MainSystem.StrongSignServices
{
	public abstract class BaseStrongSignService<TSignedCms, TSignerInfo, TCertificate>
	{
		/// <summary>
		/// Each GetStrongSign call overwrites these three fields, so concurrent calls on one
		/// instance share them.
		/// </summary>
		private SignVersion _signVersion;
		private bool _isValid;
		private StrongSignOptions _options;

		protected abstract TSignedCms CreateSignedCms(ContentInfo contentInfo);
		protected abstract void Decode(TSignedCms signedCms, byte[] sign);
		protected abstract void CheckSignStrong(TSignedCms signedCms);
		protected abstract List<SignInfo> ExtractSigners(TSignedCms signedCms);
		protected abstract List<AsnEncodedData> GetSignedAttributes(TSignerInfo signerInfo);
		protected abstract SignInfo CreateSignInfo(TSignerInfo signerInfo, StrongSignOptions options);


		public StrongSign GetStrongSign(byte[] sign, byte[] content, SignVersion signVersion, bool validIfNotDecoded, StrongSignOptions options)
		{
			_signVersion = signVersion;
			// Null options fall back to default check options with zero or default values
			// elsewhere.
			_options = options ?? new StrongSignOptions(CheckSignOptions.Default, default, default, 0);

			var contentInfo = new ContentInfo(content);
			var signedCms = CreateSignedCms(contentInfo);

			var validMessage = string.Empty;
			List<SignInfo> signersInfo = null;

			if (Decode(signedCms, sign, _signVersion, validIfNotDecoded))
			{
				_isValid = CheckSignStrong(signedCms, ref validMessage);
				signersInfo = ExtractSigners(signedCms);
			}
			else
			{
				// An undecodable signature counts as valid only when the caller asked for that,
				// and it yields no signers.
				_isValid = validIfNotDecoded;
				signersInfo = new List<SignInfo>();
			}

			var result = new StrongSign
			{
				IsValid = _isValid,
				SignersInfo = signersInfo.ToArray(),
				ValidMessage = validMessage
			};

			return result;
		}

		private bool Decode(TSignedCms signedCms, byte[] sign, SignVersion signVersion, bool quiet)
		{
			try
			{
				// The default version means the bytes are Windows-1251 text holding Base64, which
				// is decoded before use. Other versions pass the bytes through unchanged.
				var realSign = signVersion == default(SignVersion)
					? Convert.FromBase64String(Encoding.GetEncoding(1251).GetString(sign))
					: sign;
				Decode(signedCms, realSign);
				return true;
			}
			catch when (quiet)
			{
				return false;
			}
		}

		private bool CheckSignStrong(TSignedCms signedCms, ref string validMessage)
		{
			validMessage = string.Empty;
			try
			{
				CheckSignStrong(signedCms);
				return true;
			}
			catch (CryptographicException ex)
			{
				validMessage = ex.Message;
				return false;
			}
		}

		protected SignInfo ExtractSigner(TSignerInfo signerInfo)
		{
			var signedAttributes = GetSignedAttributes(signerInfo);

			var documentDescriptions = signedAttributes.OfType<Pkcs9DocumentDescription>()
				.Select(x => GetCorrectDocumentDescription(x))
				.ToArray();

			// For example, a description "UserName=abc" yields "abc". The match is
			// case-insensitive, the first match wins, and no match gives an empty string.
			var userName = GetValueByPatternOrDefault(documentDescriptions, "UserName=");
			var userFullName = GetValueByPatternOrDefault(documentDescriptions, "FullUsrName=");
			var signRole = GetValueByPatternOrDefault(documentDescriptions, "Pattern=");

			// More than one signing-time attribute makes SingleOrDefault throw. If none is
			// present, the default DateTime is used.
			var dateTime = signedAttributes.OfType<Pkcs9SigningTime>().SingleOrDefault()?.SigningTime ?? default(DateTime);

			var signInfo = CreateSignInfo(signerInfo, _options);
			signInfo.SignType = SignType.Strong;
			signInfo.SignVersion = _signVersion;
			// Every signer gets the overall validity of the whole message.
			signInfo.IsValid = _isValid;
			signInfo.UserName = userName;
			signInfo.UserFullName = userFullName;
			signInfo.SignRole = signRole;
			signInfo.SignDateTime = dateTime;

			return signInfo;
		}

		private static string GetValueByPatternOrDefault(IEnumerable<string> descriptions, string pattern) => 
			descriptions.Where(x => x.StartsWith(pattern, StringComparison.OrdinalIgnoreCase)).Select(x => x.Substring(pattern.Length)).FirstOrDefault() ?? string.Empty;

		private static string GetCorrectDocumentDescription(Pkcs9DocumentDescription documentDescription)
		{
			// The attribute value is read as a BER octet string whose contents are UTF-16
			// little-endian text, with NUL padding trimmed.
			var rawData = AsnDecoder.ReadOctetString(documentDescription.RawData, AsnEncodingRules.BER, out _);
			return Encoding.Unicode.GetString(rawData).Trim('\0');
		}
	}
}
