/*
 * Offers version 1.0 search endpoints that turn query-string parameters into contract calls and
 * map each result's Value to DTOs through the controller's Mapper extension. Object search splits
 * a comma-separated attribute list and forwards it to IObjectSearchContract. Task search calls
 * ISuprContract with every status flag switched on. The object search action is hidden from API
 * exploration and marked obsolete.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Extensions;

using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
namespace Welletec.Plm.AppServer.WebApi.Controllers.Search;

[Tags("Search")]
[ApiVersion("1.0")]
[Route("api/Search")]
public class SearchControllerV1 : ApiController
{
		private readonly IObjectSearchContract _objectSearchSystem;
		private readonly ISuprContract _suprSystem;

		public SearchControllerV1(IObjectSearchContract objectSearchSystem, ISuprContract suprSystem)
		{
			_objectSearchSystem = objectSearchSystem;
			_suprSystem = suprSystem;
		}

		/// <summary>
		/// Simple search on objects.
		/// </summary>
		/// <param name="searchText">Key text</param>
		/// <param name="options">Search options</param>
		/// <param name="attributes">Comma separated attributes for search</param>
		/// <returns>Found objects</returns>
		[ApiExplorerSettings(IgnoreApi = true)]
		[Obsolete("Используй FindObjectsSimple")]
		[HttpGet("find-objects-simple")]
		public IEnumerable<AppServerDTO.ProjectDto> FindObjectsSimple(string searchText, int options, string attributes)
		{
			// A null or empty string becomes a null array rather than an array holding one empty
			// entry. For example, "a,b" gives ["a","b"], while "" gives null.
			string[] attributeList = string.IsNullOrEmpty(attributes) ? null : attributes.Split(',');
			var res = _objectSearchSystem.FindObjectsSimple(searchText, options, attributeList, null, null);
			return this.Mapper<AppServerDTO.ProjectDto>(res.Value);
		}

		/// <summary>
		/// Simple search of tasks.
		/// </summary>
		/// <param name="searchText">Search text</param>
		/// <returns>Task list</returns>
		[HttpGet("find-tasks-simple")]
		public IEnumerable<AppServerDTO.TaskDto> FindTasksSimple(string searchText)
		{
			// All five flags are constants set to true, so callers cannot narrow the task search
			// by status.
			const bool searchActive = true;
			const bool searchFinished = true;
			const bool searchStopped = true;
			const bool searchCanceled = true;
			const bool searchAll = true;

			var res = _suprSystem.suFindTasksSimple(
				searchText,
				searchActive,
				searchFinished,
				searchStopped,
				searchCanceled,
				searchAll,
				null,
				2,
				null
			);

			return this.Mapper<AppServerDTO.TaskDto>(res.Value);
		}
}
