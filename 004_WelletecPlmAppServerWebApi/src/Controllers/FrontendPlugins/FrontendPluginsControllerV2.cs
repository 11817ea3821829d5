/*
 * Serves the plugin listing for API versions 2.0, 3.0, 4.0 and 5.0 under a route that carries the
 * version segment. It inherits the helpers, the JSON options and the other members of the V1
 * controller. Its listing repeats the V1 steps in the same order: local folder, then COD storage,
 * then duplicate removal.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins
{
	using Welletec.Plm.AppServer.Common;
	using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Dto;
	using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;
	using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils;
	using Asp.Versioning;
	using FrontendPlugins;
	using Microsoft.AspNetCore.Mvc;
	using System.Text.Json;

	#pragma warning disable S125

	/// <summary>
	/// Управляет плагинами для Interface
	/// </summary>
	[Tags("FrontendPlugins")]
	[Route("api/v{version:apiVersion}/FrontendPlugins")]
	[ApiExplorerSettings(IgnoreApi = true)]
	[ApiVersion("2.0")]
	[ApiVersion("3.0")]
	[ApiVersion("4.0")]
	[ApiVersion("5.0")]
	public sealed class FrontendPluginsControllerV2 : FrontendPluginsControllerV1
	{
		#region constructors

		/// <summary>
		/// The base constructor builds every helper from this file manager and rejects a null one.
		/// </summary>
		public FrontendPluginsControllerV2(ICodFileManager codFileManager)
			: base(codFileManager)
		{
		}

		#endregion

		#region public methods

		/// <inheritdoc cref="FrontendPluginsControllerV1.GetPluginsList"/>
		[MapToApiVersion("2.0")]
		[MapToApiVersion("3.0")]
		[MapToApiVersion("4.0")]
		[MapToApiVersion("5.0")]
		[HttpGet]
		public async Task<ActionResult<IEnumerable<LoodsmanFrontendPluginOutputDto>>> V2_GetPluginsList()
		{
			// A failed read of either source is skipped, so the response is still 200 with an
			// empty list when both reads fail.
			var dtos = new List<LoodsmanFrontendPluginOutputDto>();

			/// local plugins
			var appServerPluginsPath = _frontendPluginsService.GetAppServerPluginsPath();
			var getDirectoryContentResult = _fileSystemHelper.ReadDirectoryAndSubDirectories(appServerPluginsPath);
			if (getDirectoryContentResult.IsSuccess)
			{
				// Passing false to GetPlugins is the only difference from the V1 listing; parsing
				// and renaming work the same way.
				foreach (var pluginsFile in _frontendPluginsManager.GetPlugins(getDirectoryContentResult.Value, false))
				{
					// The file name replaces any name given in the JSON text.
					var pluginDescriptionDto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(pluginsFile.Text, _jsonSerializerOptions);
					pluginDescriptionDto.Name = pluginsFile.FileName;
					dtos.Add(pluginDescriptionDto);
				}
			}

			/// cod plugins
			var cODServicePluginsPath = _frontendPluginsService.GetCODServicePluginsPath();
			var getEntriesResult = await _codServiceHelper.ReadEntriesAndEntryFiles(cODServicePluginsPath);
			if (getEntriesResult.IsSuccess)
			{
				foreach (var entryFile in _frontendPluginsManager.GetPlugins(getEntriesResult.Value, false))
				{
					var pluginDescriptionDto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(entryFile.Data, _jsonSerializerOptions);
					pluginDescriptionDto.Name = entryFile.EntryFileName;
					dtos.Add(pluginDescriptionDto);
				}
			}

			// remove duplicates
			dtos = dtos.Distinct().ToList();
			// Duplicates are removed by the DTO's default equality, and Distinct keeps first
			// occurrences, so local entries come before COD entries.
			return Ok(dtos);
		}

		#endregion
	}
}
