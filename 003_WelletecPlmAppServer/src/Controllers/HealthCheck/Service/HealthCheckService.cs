/*
 * Implements the three health probes. Each one catches any exception from its underlying call and
 * returns it as a failed Result instead of throwing. The failure text comes from
 * EnvelopeException, which flattens the exception chain into one string.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Protect;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using AppServer.Configuration;
using CSharpFunctionalExtensions;
using System.Text;
using Result = CSharpFunctionalExtensions.Result;

namespace Welletec.Plm.AppServer.Controllers.HealthCheck.Service
{
	public class HealthCheckService : IHealthCheckService
	{
		private readonly ICodFileManager _codFileManager;
		public HealthCheckService(ICodFileManager codFileManager)
		{
			_codFileManager = codFileManager;
		}

		/// <summary>
		/// Проверка доступности cod-service
		/// </summary>
		public async Task<Result<string>> CheckCodServiceAsync()
		{
			try
			{
				// Only whether the download succeeds matters; the file contents are discarded.
				await _codFileManager.GetFileAsync("LoodsmanCommon.ini", Encoding.GetEncoding(1251), Encoding.Default);

			}
			catch (Exception ex)
			{
				return Result.Failure<string>(EnvelopeException(ex));
			}

			return Result.Success<string>("Получение LoodsmanCommon.ini успешно");
		}

		/// <summary>
		/// проверка сервера лицензий
		/// </summary>
		public Result<string> CheckLicenseService()
		{
			try
			{
				// The license counts as valid when this call returns without throwing.
				LicenseManager.CheckServerLicense();
			}
			catch(Exception ex)
			{
				return Result.Failure<string>(EnvelopeException(ex));
			}

			return Result.Success($"Подключение к серверу лицензий успешно");
		}

		/// <summary>
		/// Проверка подключения к БД
		/// </summary>
		public Result ConnectDatabase(DbConnectionInfo dbConnectionInfo,Maybe<PasswdIniConfiguration.ServerAuthData> serverAuthDataOrNothing)
		{
			// Login and password are taken from the auth data when it is present; otherwise both
			// are null. The using block disposes the session on every return path below.
			var dbSession = new DbSession(dbConnectionInfo, serverAuthDataOrNothing.HasValue ? serverAuthDataOrNothing.Value.Login : null, serverAuthDataOrNothing.HasValue ? serverAuthDataOrNothing.Value.Password : null, "");
			using(dbSession)
			{
				try
				{
					dbSession.Open();
				}
				catch (Exception ex)
				{
					return Result.Failure(EnvelopeException(ex));
				}

				// Open can return without throwing yet leave the session closed, and that case is
				// reported as its own failure.
				if(!dbSession.IsOpen)
				{
					return Result.Failure($"Метод {nameof(DbSession.Open)} объекта {nameof(DbSession)} прошёл успешно, однако сессия так и не открыта!");
				}

				return Result.Success();
			}
		}

		/// <summary>
		/// Joins the message of the exception and of each nested InnerException with two spaces,
		/// then trims the trailing separator. For example, "Timeout" wrapping "Socket closed" gives
		/// "Timeout  Socket closed". Only the single InnerException chain is followed.
		/// </summary>
		private static string EnvelopeException(Exception ex)
		{
			if (ex == null)
				throw new InvalidOperationException($"Исключение является обязательным!");
			var responseMessageBuilder = new System.Text.StringBuilder();
			responseMessageBuilder.Append(ex.Message);
			responseMessageBuilder.Append("  ");
			var innerException = ex.InnerException;

			while (innerException != null)
			{
				responseMessageBuilder.Append(innerException.Message);
				responseMessageBuilder.Append("  ");
				innerException = innerException.InnerException;
			}

			var responseMessage = responseMessageBuilder.ToString().Trim();

			return responseMessage;
		}
	}
}
