using System;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Default is 0 and the options combine, so ExportCert | CheckStatus is 3.
	/// </summary>
	[Flags]
	public enum CheckStrongSignOptions
	{
		Default = 0,
		ExportCert = 1,
		CheckStatus = 2
	}

	[Flags]
	public enum CheckStrongSignVerificationFlags
	{
		// Use the defaults.
		NoFlag = 0x00000000,
		/// <summary>
		/// The values equal the members of .NET X509VerificationFlags of the same name, so a direct
		/// cast keeps the meaning.
		/// </summary>
		IgnoreNotTimeValid = 0x00000001,
		IgnoreCtlNotTimeValid = 0x00000002,
		IgnoreNotTimeNested = 0x00000004,
		IgnoreInvalidBasicConstraints = 0x00000008,
		AllowUnknownCertificateAuthority = 0x00000010,
		IgnoreWrongUsage = 0x00000020,
		IgnoreInvalidName = 0x00000040,
		IgnoreInvalidPolicy = 0x00000080,
		IgnoreEndRevocationUnknown = 0x00000100,
		IgnoreCtlSignerRevocationUnknown = 0x00000200,
		IgnoreCertificateAuthorityRevocationUnknown = 0x00000400,
		IgnoreRootRevocationUnknown = 0x00000800,
		/// <summary>
		/// 0xfff is the OR of the twelve single flags 0x1 to 0x800 above.
		/// </summary>
		AllFlags = 0x00000fff
	}

	/// <summary>
	/// The values equal .NET X509RevocationFlag: EndCertificateOnly 0, EntireChain 1, ExcludeRoot
	/// 2.
	/// </summary>
	public enum CheckStrongSignRevocationFlags
	{
		/// <summary>
		/// Revoke только для конечного сертификата
		/// </summary>
		EndCertificateOnly = 0X00000000,

		/// <summary>
		/// Использует полную цепочку
		/// </summary>
		EntireChain = 0X00000001,

		/// <summary>
		/// Использует полную цепочку, кроме Root
		/// </summary>
		ExcludeRoot = 0X00000002
	}

	/// <summary>
	/// The values equal .NET X509RevocationMode: NoCheck 0, Online 1, Offline 2.
	/// </summary>
	public enum CheckStrongSignRevocationModes
	{
		/// <summary>
		/// Мгновенный отказ предполагается, что сертификат действителен и находится в списке доверенных корневых центров сертификации.
		/// Сертификаты считаются действительными, пока срок их действия не истечет. Это метод по умолчанию.
		/// </summary>
		NoCheck = 0X00000000,

		/// <summary>
		///  Отзыв сертификата проверяется в интернете.
		/// </summary>
		Online = 0X00000001,

		/// <summary>
		/// Отзыв сертификата проверяется только на локальном компьютере.
		/// Если выбран этот режим, то срок действия сертификата проверяется в локально сохраненном списке отзыва
		///  (CRL), который входит в состав списков CRL, доступных в кэше.
		/// </summary>
		Offline = 0X00000002
	}
}
