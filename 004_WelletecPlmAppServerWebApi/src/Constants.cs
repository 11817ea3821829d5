/*
 * Holds shared compile-time values: an auth error code, an API version alias, a CORS policy name
 * and product identifier strings.
 */
namespace Welletec.Plm.AppServer.WebApi
{
	public static class Constants
	{
		public const int APP_SERVER_AUTH_ERROR_CODE = 100300;

		/// <summary>
		/// As a const, the value of ApiVersions.V2 is copied into each caller at build time.
		/// </summary>
		public const string VersionV2 = ApiVersions.V2;

		#region AllowedOriginForC3D

		/// <summary>
		/// A CORS policy is looked up by this exact name, so every use must match it.
		/// </summary>
		public const string C3D_CORS_POLICY_NAME = "AllowC3DCredentials";

		#endregion

		#region Products Id

		/// <summary>
		/// ID Welletec.Plm.Server (на отвал)
		/// </summary>
		public const string APP_SERVER_PRODUCT_ID = "AD4BD2291559433DBC593ED93AA68CE3";

		/// <summary>
		/// ID Welletec.Plm.Polynom.Server
		/// </summary>
		public const string POLYNOM_APP_SERVER_PRODUCT_ID = "2718815450864F1DAE78B63914F4ACC0";

		/// <summary>
		/// ID Welletec.Plm.Vertical.Server
		/// </summary>
		public const string VERTICAL_APP_SERVER_PRODUCT_ID = "2199E8D6556748E8AC22A70830571240";

		#endregion
	}
}
