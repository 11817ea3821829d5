/*
 * Coordinates server report templates: registering, replacing, deleting, reading and downloading
 * them, and generating reports from a stored template or an uploaded file. Template records live
 * in the repository, and their file content lives in template storage under the record's archive
 * GUID. Apart from the type listing, each operation returns a status code with a Result, so
 * callers can map failures directly. The codes are 404 for a missing template, 409 when the
 * repository refuses a change, 422 for an unsupported type, export format or processor, and 400
 * when generation hits a download or processor exception. All report generation funnels into one
 * private method that resolves the type, export format and processor in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Utilities;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService
{
	public sealed class GlobalReportServiceFacade
	{
		private readonly ReportTemplateRepository _reportTemplateRepository;
		private readonly IServerTemplatesStorage _serverTemplatesStorage;
		private readonly IReportProcessorFactory _reportProcessorFactory;

		/// <summary>
		/// All three collaborators are required, and a null one throws ArgumentNullException at
		/// construction.
		/// </summary>
		public GlobalReportServiceFacade(
			ReportTemplateRepository reportTemplateRepository,
			IServerTemplatesStorage serverTemplatesStorage,
			IReportProcessorFactory reportProcessorFactory
		)
		{
			_reportTemplateRepository = reportTemplateRepository ?? throw new ArgumentNullException(nameof(reportTemplateRepository));
			_serverTemplatesStorage = serverTemplatesStorage ?? throw new ArgumentNullException(nameof(serverTemplatesStorage));
			_reportProcessorFactory = reportProcessorFactory ?? throw new ArgumentNullException(nameof(reportProcessorFactory));
		}

		/// <summary>
		/// Returns the fixed set of supported template types without touching the repository.
		/// </summary>
		public IReadOnlyList<ServerTemplateType> GetAllServerTemplateTypes() => ServerTemplateType.All;

		public async Task<(int StatusCode, Result<int> Result)> RegisterServerTemplate(RegisterServerTemplateDto item)
		{
			// The repository check runs first, so a refused registration returns 409 before the
			// file type is inspected or any content is stored.
			var canRegister = _reportTemplateRepository.CanRegister(item.Name, item.Name);
			if (canRegister.IsFailure)
				return (409, Result.Failure<int>(canRegister.Error));

			var fileName = item.Content.FileName;
			var fileExtension = Path.GetExtension(fileName);
			// Path.GetExtension keeps the leading dot and returns an empty string for a name
			// without one; an unrecognized extension gives 422 before anything is stored.
			var parsedType = ServerTemplateType.FromExtension(fileExtension);
			if (parsedType.IsFailure)
				return (422, Result.Failure<int>(parsedType.Error));

			var memoryStream = await FormFileFactory.UnpackToStreamAsync(item.Content);
			// Content is stored before the record is saved, and the returned archive ID links the
			// new record to the stored file.
			var archiveId = await _serverTemplatesStorage.SaveAsync(memoryStream, item.Content.FileName);

			var reportTemplate = new ReportTemplate(item.Name, fileExtension, archiveId)
			{
				Description = item.Description,
			};
			_reportTemplateRepository.Save(reportTemplate);

			return (200, Result.Success(reportTemplate.Id));
		}

		public async Task<(int StatusCode, Result Result)> ReplaceServerTemplate(int id, ReplaceServerTemplateDto item)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateById(id);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure(getServerTemplateResult.Error));

			var serverTemplate = getServerTemplateResult.Value;
			// The name and description are assigned before CanUpdate so that the check sees the
			// new values.
			serverTemplate.Name = item.NewName;
			serverTemplate.Description = item.NewDescription;
			var canUpdate = _reportTemplateRepository.CanUpdate(serverTemplate);
			if (canUpdate.IsFailure)
				return (409, Result.Failure(canUpdate.Error));

			var fileName = item.NewContent.FileName;
			var fileExtension = Path.GetExtension(fileName);
			
			var parsedType = ServerTemplateType.FromExtension(fileExtension);
			if (parsedType.IsFailure)
				return (422, Result.Failure<int>(parsedType.Error));
			
			var memoryStream = await FormFileFactory.UnpackToStreamAsync(item.NewContent);
			// Content is replaced under the existing archive GUID, so the record keeps its link;
			// .Value throws if the template has no archive GUID.
			await _serverTemplatesStorage.ReplaceAsync(serverTemplate.ArchiveGuid!.Value, memoryStream, item.NewContent.FileName);

			// The stored type is updated to the new file's extension because generation later
			// resolves the template type from this value.
			serverTemplate.SetType(fileExtension);
			_reportTemplateRepository.Save(serverTemplate);

			return (200, Result.Success());
		}

		public (int StatusCode, Result Result) DeleteServerTemplate(int id)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateById(id);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure(getServerTemplateResult.Error));
			var serverTemplate = getServerTemplateResult.Value;
			// An unknown id gives 404, and a repository refusal gives 409.
			var canDelete = _reportTemplateRepository.CanDelete(serverTemplate);
			if (canDelete.IsFailure)
				return (409, Result.Failure(canDelete.Error));
			_reportTemplateRepository.Delete(serverTemplate);
			return (200, Result.Success());
		}

		public (int StatusCode, Result<IReadOnlyList<ReportTemplate>> Result) GetAllServerTemplates()
		{
			// Always returns 200, even for an empty list.
			var serverTemplates = _reportTemplateRepository.GetAllServerTemplates();
			return (200, Result.Success(serverTemplates));
		}

		public (int StatusCode, Result<ReportTemplate> Result) GetServerTemplateById(int id)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateById(id);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure<ReportTemplate>(getServerTemplateResult.Error));
			return (200, Result.Success(getServerTemplateResult.Value));
		}

		public (int StatusCode, Result<ReportTemplate> Result) GetServerTemplateByArchiveGuid(Guid archiveGuid)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateByArchiveGuid(archiveGuid);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure<ReportTemplate>(getServerTemplateResult.Error));
			return (200, Result.Success(getServerTemplateResult.Value));
		}

		public async Task<(int StatusCode, Result<(Stream, string)> Result)> DownloadServerTemplate(int id)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateById(id);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure<(Stream, string)>(getServerTemplateResult.Error));

			var serverTemplate = getServerTemplateResult.Value;
			// This download has no try/catch, unlike the one in generation, so a storage exception
			// propagates to the caller instead of becoming 400.
			var serverTemplateStreamAndFileName =
				await _serverTemplatesStorage.DownloadAsync(serverTemplate.ArchiveGuid!.Value);
			return (200, Result.Success(serverTemplateStreamAndFileName));
		}

		public async Task<(int StatusCode, Result<(Stream, string)> Result)> GenerateInternalServerReport(
			int id, GenerateInternalServerReportDto item)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateById(id);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure<(Stream, string)>(getServerTemplateResult.Error));

			var serverTemplate = getServerTemplateResult.Value;
			// The id and archive GUID overloads differ only in how they find the template; both
			// then use the private overload below.
			return await GenerateInternalServerReport(serverTemplate, item);
		}

		public async Task<(int StatusCode, Result<(Stream, string)> Result)> GenerateInternalServerReport(
			Guid archiveGuid, GenerateInternalServerReportDto item)
		{
			var getServerTemplateResult = _reportTemplateRepository.GetServerTemplateByArchiveGuid(archiveGuid);
			if (getServerTemplateResult.IsFailure)
				return (404, Result.Failure<(Stream, string)>(getServerTemplateResult.Error));

			var serverTemplate = getServerTemplateResult.Value;
			return await GenerateInternalServerReport(serverTemplate, item);
		}

		private async Task<(int StatusCode, Result<(Stream, string)> Result)> GenerateInternalServerReport(
			ReportTemplate serverTemplate, GenerateInternalServerReportDto item)
		{
			Stream serverTemplateFileContent;
			string serverTemplateFileName;

			try
			{
				(serverTemplateFileContent, serverTemplateFileName) =
					await _serverTemplatesStorage.DownloadAsync(serverTemplate.ArchiveGuid!.Value);
			}
			catch (Exception exception)
			{
				return (400, Result.Failure<(Stream, string)>(exception.Message));
			}

			// The template's stored Type goes into the extension parameter, matching how
			// registration stores the file extension and how replacement calls SetType with it.
			return await GenerateInternalServerReport(
				serverTemplateFileContent, serverTemplateFileName, serverTemplate.Type,
				item.RunScriptData, item.ExportFormat
			);
		}

		public async Task<(int StatusCode, Result<(Stream, string)> Result)> GenerateInternalServerReport(
			GenerateInternalServerReportFromFileDto item)
		{
			// An uploaded template is never saved, and its own file name supplies both the name
			// given to the processor and the extension used to pick the type.
			var memoryStream = await FormFileFactory.UnpackToStreamAsync(item.Content);
			string serverTemplateFileName = item.Content.FileName;
			string serverTemplateExtension = Path.GetExtension(serverTemplateFileName);
			return await GenerateInternalServerReport(
				memoryStream, serverTemplateFileName, serverTemplateExtension,
				item.RunScriptData, item.ExportFormat
			);
		}

		private async Task<(int StatusCode, Result<(Stream, string)> Result)> GenerateInternalServerReport(
			Stream serverTemplateFileContent, string serverTemplateFileName, string serverTemplateExtension,
			string runScriptData, ServerReportExportFormats? exportFormat)
		{
			var getTypeResult = ServerTemplateType.FromExtension(serverTemplateExtension);
			if (getTypeResult.IsFailure)
				return (422, Result.Failure<(Stream, string)>(getTypeResult.Error));
			var serverTemplateType = getTypeResult.Value;

			// The template type resolves the optional requested format, so a null request is left
			// for the type to decide, and a format the type rejects gives 422.
			var getExportFormatResult = serverTemplateType.GetExportFormat(exportFormat);
			if (getExportFormatResult.IsFailure)
				return (422, Result.Failure<(Stream, string)>(getExportFormatResult.Error));
			var resultExportFormat = getExportFormatResult.Value;

			var getProcessorResult = _reportProcessorFactory.CreateProcessor(serverTemplateType);
			if (getProcessorResult.IsFailure)
				return (422, Result.Failure<(Stream, string)>(getProcessorResult.Error));
			var processor = getProcessorResult.Value;

			Stream reportContent;
			try
			{
				// Any exception from the processor becomes 400 with its message rather than
				// propagating.
				reportContent = await processor.Create(
					serverTemplateFileContent, serverTemplateFileName, runScriptData, resultExportFormat);
			}
			catch (Exception exception)
			{
				return (400, Result.Failure<(Stream, string)>(exception.Message));
			}

			// The name is "report_" followed by the fourteen-digit local timestamp and the
			// format's Extension, so two reports made in the same second get identical names.
			var reportFileName = $"report_{DateTime.Now:yyyyMMddHHmmss}{resultExportFormat.Extension}";
			return (200, Result.Success((reportContent, reportFileName)));
		}
	}
}
