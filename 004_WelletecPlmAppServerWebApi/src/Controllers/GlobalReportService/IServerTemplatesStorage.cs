/*
 * Stores server template files by Guid. SaveAsync returns that Guid, and ReplaceAsync and
 * DownloadAsync then take it.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService
{
	public interface IServerTemplatesStorage
	{
		Task<Guid> SaveAsync(Stream content, string contentFileName);
		
		Task ReplaceAsync(Guid archiveGuid, Stream content, string contentFileName);

		Task<(Stream content, string contentFileName)> DownloadAsync(Guid archiveGuid);
	}
}
