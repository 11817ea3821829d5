/*
 * Serves the report-template operations of the service contract by turning loosely typed arguments
 * into DTOs for the report facade and its results into serialized tables. Each operation checks or
 * converts its raw arguments and calls the facade. It takes the Result from the second item of the
 * returned tuple and throws InvalidOperationException with the facade's error text on failure.
 * Facade calls that return tasks are waited on through .Result, so each method blocks until the
 * facade finishes. Successful values become DAO objects that MethodResultSerializer writes as a
 * single row or a list. Stream results are copied into byte arrays first.
 */
using System;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.Core;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.Service
{
    /// <summary>
    /// Глобальная служба автоматизации работы с отчетами, не привязанная к конкретному хранилищу
    /// </summary>
    internal sealed class GlobalReportServiceSystem : ServiceComponentBase, IGlobalReportServiceContract
    {
        private readonly GlobalReportServiceFacade _globalReportServiceFacade;

        public GlobalReportServiceSystem(
            DbSessionProvider dbSessionProvider,
            GlobalReportServiceFacade globalReportServiceFacade,
            IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            // Only the facade is null-checked here; the other dependencies are handed to the base
            // class.
            _globalReportServiceFacade = globalReportServiceFacade ?? throw new ArgumentNullException(nameof(globalReportServiceFacade));
        }

        /// <inheritdoc />
        public TableResult Reports_GetAllServerTemplateTypes()
        {
            // Each template type can yield several DAOs, which are flattened into one list. This
            // facade call returns no Result, so there is no failure check.
            var serverTemplateTypes = _globalReportServiceFacade.GetAllServerTemplateTypes()
                .SelectMany(x => x.ConvertToDaos());

            return MethodResultSerializer.SerializeList(serverTemplateTypes);
        }

        /// <inheritdoc />
        public int Reports_RegisterServerTemplate(object content, string contentFileName, string name, string description)
        {
            // The check runs before the cast. Null content with any name passes and is cast to a
            // null byte array, while non-null content that is not a byte array fails at the cast
            // with InvalidCastException.
            ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);

            // The third argument matches the DTO property the file fills, as with "NewContent" in
            // the replace operation.
            var formFile = FormFileFactory.Create((byte[])content, contentFileName, "Content");
            var dto = new RegisterServerTemplateDto
            {
                Content = formFile,
                Name = name,
                Description = description
            };

            // .Result blocks on the facade task. Only the second tuple item is used; the first is
            // ignored.
            var result = _globalReportServiceFacade.RegisterServerTemplate(dto).Result.Item2;
            ThrowErrorIfFailure(result);

            // On success the facade's integer value is returned to the caller.
            return result.Value;
        }

        /// <inheritdoc />
        public void Reports_ReplaceServerTemplate(int id, object newContent, string newContentFileName, string newName, string newDescription)
        {
            ThrowErrorIfContentFileNameIsEmpty(newContent, newContentFileName);

            var formFile = FormFileFactory.Create((byte[])newContent, newContentFileName, "NewContent");
            var dto = new ReplaceServerTemplateDto
            {
                NewContent = formFile,
                NewName = newName,
                NewDescription = newDescription
            };

            var result = _globalReportServiceFacade.ReplaceServerTemplate(id, dto).Result.Item2;
            ThrowErrorIfFailure(result);
        }

        /// <inheritdoc />
        public void Reports_DeleteServerTemplate(int id)
        {
            // This facade call is synchronous, so the tuple is read directly without .Result.
            var result = _globalReportServiceFacade.DeleteServerTemplate(id).Item2;
            ThrowErrorIfFailure(result);
        }

        /// <inheritdoc />
        public TableResult Reports_GetAllServerTemplates()
        {
            var result = _globalReportServiceFacade.GetAllServerTemplates().Item2;
            ThrowErrorIfFailure(result);

            // Value is read only after the failure check, because in CSharpFunctionalExtensions
            // reading Value from a failed Result throws.
            var serverTemplates = result.Value.Select(x => x.ConvertToServerTemplateDao());
            return MethodResultSerializer.SerializeList(serverTemplates);
        }

        /// <inheritdoc />
        public TableResult Reports_GetServerTemplateById(int id)
        {
            var result = _globalReportServiceFacade.GetServerTemplateById(id).Item2;
            ThrowErrorIfFailure(result);

            var serverTemplate = result.Value.ConvertToServerTemplateDao();
            return MethodResultSerializer.SerializeSingle(serverTemplate);
        }

        /// <inheritdoc />
        public TableResult Reports_GetServerTemplateByArchiveGuid(string archiveGuid)
        {
            // The string is checked and converted to a Guid before the facade is called; the
            // conversion rules belong to ConvertEx.
            var archiveGuidValue = ConvertEx.CheckGuidParameter(archiveGuid, nameof(archiveGuid));

            var result = _globalReportServiceFacade.GetServerTemplateByArchiveGuid(archiveGuidValue).Item2;
            ThrowErrorIfFailure(result);

            var serverTemplate = result.Value.ConvertToServerTemplateDao();
            return MethodResultSerializer.SerializeSingle(serverTemplate);
        }

        /// <inheritdoc />
        public TableResult Reports_DownloadServerTemplate(int id)
        {
            var result = _globalReportServiceFacade.DownloadServerTemplate(id).Result.Item2;
            ThrowErrorIfFailure(result);

            // The first tuple item is a stream, copied and then disposed by ConvertToBytes; the
            // second is the file name sent back with it.
            var downloadServerTemplate = new DownloadServerTemplateDao
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(downloadServerTemplate);
        }

        /// <inheritdoc />
        public TableResult Reports_GenerateInternalServerReport(int serverTemplateId, object exportFormat, string runScriptData)
        {
            // A missing value becomes null, so the DTO carries no format. Otherwise the integer is
            // cast to ServerReportExportFormats.
            var exportFormatValue = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));

            var dto = new GenerateInternalServerReportDto
            {
                RunScriptData = runScriptData,
                ExportFormat = exportFormatValue.HasValue? (ServerReportExportFormats)exportFormatValue: null
            };

            // The facade overload is chosen by the first argument: an int id here, a Guid in the
            // archive variant and the file DTO alone in the upload variant.
            var result = _globalReportServiceFacade.GenerateInternalServerReport(serverTemplateId, dto).Result.Item2;
            ThrowErrorIfFailure(result);

            var serverReport = new GenerateServerReportDao
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(serverReport);
        }

        /// <inheritdoc />
        public TableResult Reports_GenerateInternalServerReportFromArchiveGuid(string archiveGuid, object exportFormat, string runScriptData)
        {
            var archiveGuidValue = ConvertEx.CheckGuidParameter(archiveGuid, nameof(archiveGuid));
            var exportFormatValue = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));

            var dto = new GenerateInternalServerReportDto
            {
                RunScriptData = runScriptData,
                ExportFormat = exportFormatValue.HasValue ? (ServerReportExportFormats)exportFormatValue : null
            };

            var result = _globalReportServiceFacade.GenerateInternalServerReport(archiveGuidValue, dto).Result.Item2;
            ThrowErrorIfFailure(result);

            var serverReport = new GenerateServerReportDao
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(serverReport);
        }

        /// <inheritdoc />
        public TableResult Reports_GenerateInternalServerReportFromFile(object content, string contentFileName, object exportFormat, string runScriptData)
        {
            var exportFormatValue = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));
            // The export format is parsed before the file name check, so a bad format is reported
            // first.
            ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);

            var formFile = FormFileFactory.Create((byte[])content, contentFileName, "Content");
            var dto = new GenerateInternalServerReportFromFileDto
            {
                Content = formFile,
                ExportFormat = exportFormatValue.HasValue ? (ServerReportExportFormats)exportFormatValue : null,
                RunScriptData = runScriptData
            };

            var result = _globalReportServiceFacade.GenerateInternalServerReport(dto).Result.Item2;
            ThrowErrorIfFailure(result);

            var serverReport = new GenerateServerReportDao
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(serverReport);
        }

        /// <summary>
        /// The two overloads cover Result without a value and Result with a value. Both turn a
        /// failure into InvalidOperationException carrying the error text.
        /// </summary>
        private static void ThrowErrorIfFailure(Result result)
        {
            if (result.IsFailure)
            {
                throw new InvalidOperationException(result.Error);
            }
        }

        private static void ThrowErrorIfFailure<T>(Result<T> result)
        {
            if (result.IsFailure)
            {
                throw new InvalidOperationException(result.Error);
            }
        }

        /// <summary>
        /// A file name is required only when content is supplied. For example, (null, "") passes,
        /// while (bytes, " ") throws.
        /// </summary>
        private static void ThrowErrorIfContentFileNameIsEmpty(object content, string contentFileName)
        {
            if (content is null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(contentFileName))
            {
                throw new InvalidOperationException("Имя сохраняемого файла не может быть пустым при наличии нового файла");
            }
        }

        /// <summary>
        /// The inner using disposes the source stream once it has been copied, so callers must not
        /// use that stream afterwards.
        /// </summary>
        private static byte[] ConvertToBytes(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (stream)
                {
                    // Rewinding to 0 copies from the start even if the stream was left at its end.
                    // This needs a seekable stream; otherwise setting Position throws
                    // NotSupportedException.
                    stream.Position = 0;
                    stream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
