/*
 * Accepts check-out requests for API versions 3.0 to 5.0 and forwards each one to the inherited
 * action with the same name minus the V3_ prefix. Before forwarding, each V3_ action replaces a
 * null, empty or whitespace database name with the connection contract's current base, through
 * GetCurrentDatabaseNameIfValueIsMissing. This lets clients omit the name. RenameCheckout alone
 * skips that step and calls the inherited check-out system directly.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.AppServer.WebApi.DTO.CheckOut;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.CheckOut
{
	[Tags("CheckOut")]
	[ApiVersion("3.0")]
	[ApiVersion("4.0")]
	[ApiVersion("5.0")]
	public class CheckOutControllerV3 : CheckOutControllerV2
	{
		public CheckOutControllerV3(ICheckOutContract checkOutSystem, IObjectInfoContract objectInfoSystem, IMainSystemConnectionContract connectionContract)
			: base(checkOutSystem, objectInfoSystem, connectionContract)
		{
		}

		/// <summary>
		/// This action is routed for versions 3.0 to 5.0 but is left out of the generated API
		/// description by IgnoreApi. The same holds for check-in and cancel-check-out.
		/// </summary>
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("save-changes")]
		[ApiExplorerSettings(IgnoreApi = true)]
		public ActionResult<SaveFilesErrorOutputDto> V3_SaveChanges(CheckOutInDbInputDto objectParams)
		{
			// Changes the incoming DTO in place so the inherited SaveChanges receives a concrete
			// database name; for example, a DbName of "  " becomes the current base.
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return SaveChanges(objectParams);
		}

		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("save-changes-2")]
		public ActionResult<SaveFilesErrorOutputDto> V3_SaveChanges2(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return SaveChanges2(objectParams);
		}

		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("partial-save-changes")]
		public ActionResult<SaveFilesErrorOutputDto> V3_PartialSaveChanges(PartialSaveChangesInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return PartialSaveChanges(objectParams);
		}

		/// <summary>
		/// Follows the same pattern as V3_SaveChanges: the action is hidden from the API
		/// description and forwards to the inherited CheckIn after filling in DbName.
		/// </summary>
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("check-in")]
		[ApiExplorerSettings(IgnoreApi = true)]
		public ActionResult<SaveFilesErrorOutputDto> V3_CheckIn(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return CheckIn(objectParams);
		}

		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("check-in-2")]
		public ActionResult<SaveFilesErrorOutputDto> V3_CheckIn2(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return CheckIn2(objectParams);
		}

		/// <summary>
		/// dbName arrives as an optional value; when the client omits it, it stays null and
		/// resolves to the current base before ConnectToCheckOut runs.
		/// </summary>
		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpGet("connect-to-check-out")]
		public int V3_ConnectToCheckOut(string checkOutName, string? dbName = null)
		{
			dbName = GetCurrentDatabaseNameIfValueIsMissing(dbName);
			return ConnectToCheckOut(checkOutName, dbName);
		}

		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("disconnect-check-out")]
		public IActionResult V3_DisconnectCheckOut(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return DisconnectCheckOut(objectParams);
		}

		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("cancel-check-out")]
		[ApiExplorerSettings(IgnoreApi = true)]
		public IActionResult V3_CancelCheckOut(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return CancelCheckOut(objectParams);
		}

		[TestCoverage("3.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPost("cancel-check-out-2")]
		public IActionResult V3_CancelCheckOut2(CheckOutInDbInputDto objectParams)
		{
			objectParams.DbName = GetCurrentDatabaseNameIfValueIsMissing(objectParams.DbName);
			return CancelCheckOut2(objectParams);
		}

		/// <summary>
		/// Mapped only to versions 4.0 and 5.0, so a 3.0 request has no rename route. The integer
		/// route id is passed on in its string form, so 42 becomes "42".
		/// </summary>
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpPut("{id:int}/name")]
		public IActionResult RenameCheckout(int id, RenameCheckoutInputDto item)
		{
			_checkOutSystem.RenameCheckout(id.ToString(), item.NewName);
			return Ok();
		}

		/// <summary>
		/// Returns the argument unchanged unless it is null, empty or whitespace only. In that case
		/// it returns _connectionContract.CurrentBase as is, with no further check.
		/// </summary>
		private string GetCurrentDatabaseNameIfValueIsMissing(string? databaseNameOrNothing)
		{
			if (string.IsNullOrWhiteSpace(databaseNameOrNothing))
			{
				databaseNameOrNothing = _connectionContract.CurrentBase;
			}

			return databaseNameOrNothing;
		}
	}
}
