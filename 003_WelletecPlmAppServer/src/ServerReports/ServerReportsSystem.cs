/*
 * Exposes server report registration, update, deletion, lookup, preview and generation as flat,
 * loosely typed methods, and forwards each one to ServerReportsFacade. Each public method follows
 * the same path. It converts boxed objects, GUID strings, comma-separated id lists or JSON text
 * into a request DTO, then calls the facade, blocking with .Result where the facade returns a
 * task. The facade answers with a tuple whose second item is a Result. ThrowErrorIfFailure turns a
 * failed Result into an InvalidOperationException carrying its error text. A successful value is
 * returned directly or serialized into a TableResult, and generated file streams are first copied
 * into byte arrays by ConvertToBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.Report;
using Welletec.Plm.AppServer.WebApi.DTO.ServerReports;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Utilities;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.ServerReports;
using Microsoft.AspNetCore.Http;
using ConvertEx = Welletec.Plm.AppServer.Common.ConvertEx;

namespace Welletec.Plm.AppServer.ServerReports
{
    /// <summary>
    /// Adapts IServerReportsContract calls to ServerReportsFacade. The session provider and HTTP
    /// context accessor only go to ServiceComponentBase, and the class keeps no state of its own
    /// besides the facade reference.
    /// </summary>
    internal sealed class ServerReportsSystem : ServiceComponentBase, IServerReportsContract
    {
        /// <summary>
        /// The single dependency every public method calls; it is assigned once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly ServerReportsFacade _serverReportsFacade;

        public ServerReportsSystem(DbSessionProvider dbSessionProvider, ServerReportsFacade serverReportsFacade, IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            _serverReportsFacade = serverReportsFacade;
        }

        //Зарегистрировать серверный отчет по скрипту и типу отчета
        public int Reports_RegisterByScriptAndReportTemplate(string name, string description, object folderId, int usageType,
            object scriptContent, string scriptContentFileName, string scriptName, string scriptDescription, string scriptExecuteFilePath,
            int scriptTypeId, string scriptExecuteCommand, string scriptExecuteArguments, object scriptBuildType, object
                isInjectiveLib,
            object scriptPreBuildCommands, object scriptEncodingId, object serverTemplateContent, string serverTemplateContentFileName, string serverTemplateName, string serverTemplateDescription)
        {
            // Both content and file-name pairs are checked before any conversion. A missing name
            // on either file fails with the same InvalidOperationException, even when the other
            // pair is valid.
            ThrowErrorIfContentFileNameIsEmpty(scriptContent, scriptContentFileName);
            ThrowErrorIfContentFileNameIsEmpty(serverTemplateContent, serverTemplateContentFileName);

            // The boxed content must be a byte array, or this cast throws InvalidCastException.
            // The form field name is fixed as "Content" for both the script file and the template
            // file.
            var scriptContentAsFormFile = FormFileFactory.Create((byte[])scriptContent, scriptContentFileName, "Content");

            ScriptExecutionConfigDto ScriptRunConfig = null;
            // The execution config is built only when both scriptBuildType and isInjectiveLib are
            // supplied. If either is null the config stays null, and the execute command, its
            // arguments and the pre-build commands are all dropped.
            if (scriptBuildType != null && isInjectiveLib != null)
            {
                List<ScriptRunDataDto>? preBuildCommands = null;
                if (scriptPreBuildCommands is not null)
                {
                    preBuildCommands = new List<ScriptRunDataDto>();
                    // Each inner array is read by position: element 0 is the command and element 1
                    // the arguments. Extra elements are ignored, and an inner array shorter than
                    // two throws IndexOutOfRangeException. For example,
                    // [["build","-a"],["pack","-b"]] yields two entries in that order.
                    foreach (var prebCommandItems in (string[][])scriptPreBuildCommands)
                    {
                        preBuildCommands.Add(new ScriptRunDataDto
                        {
                            Command = prebCommandItems[0],
                            Arguments = prebCommandItems[1]
                        });
                    }
                }
                
                // isInjectiveLib must be a boxed bool or the cast throws. scriptBuildType goes
                // through ConvertEx.CheckIntParameter, and the resulting int is cast to
                // ScriptBuildTypes without a range check here.
                ScriptRunConfig = new ScriptExecutionConfigDto
                {
                    ScriptRunData = new ScriptRunDataDto
                    {
                        Command = scriptExecuteCommand,
                        Arguments = scriptExecuteArguments
                    },
                    ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(scriptBuildType, nameof(scriptBuildType)),
                    IsInjectiveLib = (bool)isInjectiveLib,
                    PreBuildCommands = preBuildCommands
                };
            }

            // The template content gets the same byte-array cast and the same "Content" field name
            // as the script file.
            var serverTemplateContentAsFormFile = FormFileFactory.Create((byte[])serverTemplateContent, serverTemplateContentFileName, "Content");

            // usageType is cast straight to ObjectUsageTypes, so any int passes this point.
            // folderId and scriptEncodingId may be null and go through the nullable ConvertEx
            // checks.
            var serverReportRegisterParams = new RegisterServerReportByScriptAndReportTemplateDto
            {
                Name = name,
                Description = description,
                FolderId = ConvertEx.CheckNullableIntParameter(folderId, nameof(folderId)),
                UsageType = (ObjectUsageTypes)usageType,
                RegisterScriptData = new RegisterScriptDto
                {
                    Content = scriptContentAsFormFile,
                    Name = scriptName,
                    Description = scriptDescription,
                    ExecuteFilePath = scriptExecuteFilePath,
                    TypeId = scriptTypeId,
                    ScriptExecutionConfig = ScriptRunConfig,
                    ScriptEncodingId = ConvertEx.CheckNullableIntParameter(scriptEncodingId, nameof(scriptEncodingId))
                },
                RegisterReportTemplateData = new RegisterServerTemplateDto
                {
                    Content = serverTemplateContentAsFormFile,
                    Name = serverTemplateName,
                    Description = serverTemplateDescription
                }
            };

            // Register returns a task, and .Result blocks until it finishes. Only the Result in
            // the second tuple item is used; the first item is discarded.
            var result = _serverReportsFacade.Register(serverReportRegisterParams).Result.Item2;
            // A failed Result becomes an InvalidOperationException, so the caller never receives
            // an id from a failed registration.
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        //Зарегистрировать серверный отчет по скрипту и id типa отчета
        public int Reports_RegisterByScriptAndReportTemplateId(string name, string description, object folderId, int usageType,
            object scriptContent, string scriptContentFileName, string scriptName, string scriptDescription, string scriptExecuteFilePath,
            int scriptTypeId, string scriptExecuteCommand, string scriptExecuteArguments, object scriptBuildType, object
                isInjectiveLib,
            object scriptPreBuildCommands, object scriptEncodingId, string archiveGuid)
        {
            // Only the script is uploaded here; the report template is referenced through
            // archiveGuid instead of uploaded content.
            ThrowErrorIfContentFileNameIsEmpty(scriptContent, scriptContentFileName);

            var scriptContentAsFormFile = FormFileFactory.Create((byte[])scriptContent, scriptContentFileName, "Content");

            ScriptExecutionConfigDto ScriptRunConfig = null;
            // Same rule as in the template-upload overload: without both scriptBuildType and
            // isInjectiveLib, the execution config stays null.
            if (scriptBuildType != null && isInjectiveLib != null)
            {
                List<ScriptRunDataDto>? preBuildCommands = null;
                if (scriptPreBuildCommands is not null)
                {
                    preBuildCommands = new List<ScriptRunDataDto>();
                    // Inner arrays are read positionally as command then arguments, and each needs
                    // at least two elements.
                    foreach (var prebCommandItems in (string[][])scriptPreBuildCommands)
                    {
                        preBuildCommands.Add(new ScriptRunDataDto
                        {
                            Command = prebCommandItems[0],
                            Arguments = prebCommandItems[1]
                        });
                    }
                }

                ScriptRunConfig = new ScriptExecutionConfigDto
                {
                    ScriptRunData = new ScriptRunDataDto
                    {
                        Command = scriptExecuteCommand,
                        Arguments = scriptExecuteArguments
                    },
                    ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(scriptBuildType, nameof(scriptBuildType)),
                    IsInjectiveLib = (bool)isInjectiveLib,
                    PreBuildCommands = preBuildCommands
                };
            }

            // archiveGuid goes through CheckGuidParameter as a required GUID, unlike the nullable
            // folderId.
            var serverReportRegisterParams = new RegisterServerReportByScriptAndReportTemplateIdDto
            {
                Name = name,
                Description = description,
                FolderId = ConvertEx.CheckNullableIntParameter(folderId, nameof(folderId)),
                UsageType = (ObjectUsageTypes)usageType,
                ArchiveGuid = ConvertEx.CheckGuidParameter(archiveGuid, nameof(archiveGuid)),
                RegisterScriptData = new RegisterScriptDto
                {
                    Content = scriptContentAsFormFile,
                    Name = scriptName,
                    Description = scriptDescription,
                    ExecuteFilePath = scriptExecuteFilePath,
                    TypeId = scriptTypeId,
                    ScriptExecutionConfig = ScriptRunConfig,
                    ScriptEncodingId = ConvertEx.CheckNullableIntParameter(scriptEncodingId, nameof(scriptEncodingId))
                }
            };

            // Blocks on the facade task and keeps only the Result from the second tuple item.
            var result = _serverReportsFacade.Register(serverReportRegisterParams).Result.Item2;
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        //Зарегистрировать серверный отчет по id скрипта и типу отчета
        public int Reports_RegisterByScriptIdAndReportTemplate(string name, string description, object folderId, int usageType,
            object serverTemplateContent, string serverTemplateContentFileName, string serverTemplateName, string serverTemplateDescription, string scriptGuid)
        {
            // Only the template file is uploaded; the existing script is referenced by scriptGuid.
            ThrowErrorIfContentFileNameIsEmpty(serverTemplateContent, serverTemplateContentFileName);

            var serverTemplateContentAsFormFile = FormFileFactory.Create((byte[])serverTemplateContent, serverTemplateContentFileName, "Content");

            var serverReportRegisterParams = new RegisterServerReportByScriptIdAndReportTemplateDto
            {
                Name = name,
                Description = description,
                FolderId = ConvertEx.CheckNullableIntParameter(folderId, nameof(folderId)),
                UsageType = (ObjectUsageTypes)usageType,
                ScriptGuid = ConvertEx.CheckGuidParameter(scriptGuid, nameof(scriptGuid)),
                RegisterReportTemplateData = new RegisterServerTemplateDto
                {
                    Content = serverTemplateContentAsFormFile,
                    Name = serverTemplateName,
                    Description = serverTemplateDescription
                }
            };

            // Same blocking call and failure handling as the other register overloads, using the
            // DTO type for this combination.
            var result = _serverReportsFacade.Register(serverReportRegisterParams).Result.Item2;
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        //Зарегистрировать серверный отчет по id скрипта и id типу отчета
        public int Reports_RegisterByScriptIdAndReportTemplateId(string name, string description, object folderId, int usageType, string archiveGuid, string scriptGuid)
        {
            // Nothing is uploaded because both the script and the template archive are referenced
            // by GUID, so no file-name check is needed.
            var serverReportRegisterParams = new RegisterServerReportByScriptIdAndReportTemplateIdDto
            {
                Name = name,
                Description = description,
                FolderId = ConvertEx.CheckNullableIntParameter(folderId, nameof(folderId)),
                UsageType = (ObjectUsageTypes)usageType,
                ArchiveGuid = ConvertEx.CheckGuidParameter(archiveGuid, nameof(archiveGuid)),
                ScriptGuid = ConvertEx.CheckGuidParameter(scriptGuid, nameof(scriptGuid))
            };

            var result = _serverReportsFacade.Register(serverReportRegisterParams).Result.Item2;
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        //Обновить серверную отчетную модель
        public void Reports_Update(int id, string name, string description, object folderId, int usageType, string archiveGuid, string scriptGuid)
        {
            // Every field is filled from the arguments with the same conversions as registration:
            // a nullable folder id, required archive and script GUIDs, and an unchecked cast for
            // the usage type.
            var serverReportTypeUpdateParams = new UpdateServerReportDto()
            {
                NewName = name,
                NewDescription = description,
                NewFolderId = ConvertEx.CheckNullableIntParameter(folderId, nameof(folderId)),
                NewUsageType = (ObjectUsageTypes)usageType,
                NewArchiveGuid = ConvertEx.CheckGuidParameter(archiveGuid, nameof(archiveGuid)),
                NewScriptGuid = ConvertEx.CheckGuidParameter(scriptGuid, nameof(scriptGuid))
            };

            // Nothing is returned. Apart from normal completion, the only outcome is the exception
            // thrown by ThrowErrorIfFailure.
            var result = _serverReportsFacade.Update(id, serverReportTypeUpdateParams).Result.Item2;
            ThrowErrorIfFailure(result);
        }

        //Удалить серверную отчетную модель
        public void Reports_Delete(int id)
        {
            // The facade's Delete is synchronous, so the tuple is read directly without .Result.
            var result = _serverReportsFacade.Delete(id).Item2;
            ThrowErrorIfFailure(result);
        }

        //Получить серверные отчетные модели
        public TableResult Reports_GetAll()
        {
            var result = _serverReportsFacade.GetAll().Item2;
            ThrowErrorIfFailure(result);

            // Select is deferred, so ConvertToServerReportDao runs for each report only while
            // SerializeList enumerates the sequence.
            var daoList = result.Value.Select(r => r.ConvertToServerReportDao());
            return MethodResultSerializer.SerializeList(daoList);
        }

        //Получить серверную отчетную модель по id
        public TableResult Reports_GetById(int id)
        {
            var result = _serverReportsFacade.GetById(id).Item2;
            ThrowErrorIfFailure(result);

            // The one report is serialized with SerializeSingle rather than as a one-item list.
            var dao = result.Value.ConvertToServerReportDao();
            return MethodResultSerializer.SerializeSingle(dao);
        }

        //Получить доступные форматы экспорта для серверной отчетной модели
        public TableResult Reports_GetExportFormatsByServerReportId(int id)
        {
            var serverTypeResult = _serverReportsFacade.GetExportFormatsByServerReportId(id).Item2;
            ThrowErrorIfFailure(serverTypeResult);

            // Each available export format is converted with ConvertToDao and serialized as a
            // list.
            var daoList = serverTypeResult.Value.Select(x => x.ConvertToDao());
            return MethodResultSerializer.SerializeList(daoList);
        }

        //Сгенерировать серверный отчет
        public TableResult Reports_GenerateServerReport(int id, object exportFormat, string serverAddress, string sessionGuid, string databaseName,
            string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun)
        {
            // exportFormat is converted first, so an invalid value fails before the DTO is built.
            // A null value is passed on as a null ExportFormat.
            var _exportFormat = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));
            // sessionGuid and runScriptTimeOut may be null. The login, password and user data
            // strings are copied into RunScriptDto unchanged.
            var generateServerReportDto = new GenerateServerReportDto()
            {
                RunScriptData = new RunScriptDto
                {
                    ServerAddress = serverAddress,
                    SessionGuid = ConvertEx.CheckNullableGuidParameter(sessionGuid, nameof(sessionGuid)),
                    DatabaseName = databaseName,
                    UserLogin = userLogin,
                    UserPassword = userPassword,
                    UserData = userData,
                    RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
                    IsExclusiveRun = isExclusiveRun
                }
            };
            // For example, a boxed 2 gives _exportFormat 2 and ExportFormat
            // (ServerReportExportFormats)2, while null stays null. The int is cast without
            // checking that it names a defined member.
            generateServerReportDto.ExportFormat = _exportFormat == null ? null : (ServerReportExportFormats)_exportFormat.Value;

            // On success, Value is a pair holding the generated content stream and its file name.
            var result = _serverReportsFacade.GenerateServerReport(id, generateServerReportDto).Result.Item2;
            ThrowErrorIfFailure(result);

            // ConvertToBytes reads the whole stream from position 0 and disposes it, so the
            // facade's stream must not be used after this point.
            var dao = new GenerateServerReportDao()
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(dao);
        }

        //Асинхронная генерация серверного отчета
        public long Reports_GenerateAsyncServerReport(int id, string displayName, string callbackServerAddress, object exportFormat, string serverAddress, string sessionGuid, string databaseName,
            string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun)
        {
            // Uses the same conversions as Reports_GenerateServerReport, and adds a display name
            // and a callback address for the asynchronous run.
            var _exportFormat = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));
            var generateServerReportDto = new GenerateAsyncServerReportDto()
            {
                DisplayName = displayName,
                CallbackServerAddress = callbackServerAddress,
                RunScriptData = new RunScriptDto
                {
                    ServerAddress = serverAddress,
                    SessionGuid = ConvertEx.CheckNullableGuidParameter(sessionGuid, nameof(sessionGuid)),
                    DatabaseName = databaseName,
                    UserLogin = userLogin,
                    UserPassword = userPassword,
                    UserData = userData,
                    RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
                    IsExclusiveRun = isExclusiveRun
                }
            };
            generateServerReportDto.ExportFormat = _exportFormat == null ? null : (ServerReportExportFormats)_exportFormat.Value;
            
            var result = _serverReportsFacade.GenerateAsyncServerReport(id, generateServerReportDto).Result.Item2;
            ThrowErrorIfFailure(result);

            // The long from the facade is returned as is; this method does not return report
            // content.
            return result.Value;
        }

        //Создать предварительный просмотр отчета с использованием незащищённого метода
        public string Reports_PreviewServerReportUnsafe(int id, string objectIds, string reportParameters, string confRule, string customData,
            object runScriptTimeOut, bool isExclusiveRun)
        {
            // objectIds is a comma-separated list. "1, 2,,3" gives [1, 2, 3] because empty entries
            // are dropped and spaces trimmed, and an empty string gives an empty list. A
            // non-numeric entry makes int.Parse throw FormatException, and a null string throws
            // before splitting.
            var objectIdsList = objectIds.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToList();
            // reportParameters must be a JSON object whose values are all strings, such as
            // {"a":"1"}. A number value like {"a":1} makes the deserializer throw JsonException,
            // and the JSON literal null yields a null dictionary.
            var reportParametersDictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(reportParameters);

            // confRule is deserialized inside the initializer, so its JSON errors surface only
            // after objectIds and reportParameters have parsed.
            var previewServerReportDto = new PreviewServerReportUnsafeDto()
            {
                ObjectIds = objectIdsList,
                ReportParameters = reportParametersDictionary,
                ConfRule = JsonSerializer.Deserialize<ConfRuleDto>(confRule),
                CustomData = customData,
                RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
                IsExclusiveRun = isExclusiveRun
            };
            
            // The preview result is a string and is returned directly, with no serialization into
            // a TableResult.
            var result = _serverReportsFacade.PreviewServerReportUnsafe(id, previewServerReportDto).Result.Item2;
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        //Сгенерировать отчет с использованием незащищённого метода
        public TableResult Reports_GenerateServerReportUnsafe(int id, object exportFormat, string objectIds, string reportParameters, string confRule, string customData,
            object runScriptTimeOut, bool isExclusiveRun)
        {
            // Parameter parsing matches Reports_PreviewServerReportUnsafe. Here the preview DTO is
            // wrapped in PreviewData and an export format is added.
            var _exportFormat = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));
            var objectIdsList = objectIds.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToList();
            var reportParametersDictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(reportParameters);

            var previewServerReportDto = new GenerateServerReportUnsafeDto()
            {
                PreviewData = new PreviewServerReportUnsafeDto()
                {
                    ObjectIds = objectIdsList,
                    ReportParameters = reportParametersDictionary,
                    ConfRule = JsonSerializer.Deserialize<ConfRuleDto>(confRule),
                    CustomData = customData,
                    RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
                    IsExclusiveRun = isExclusiveRun
                }
            };
            // A null format stays null; any other int is cast to ServerReportExportFormats
            // unchecked.
            previewServerReportDto.ExportFormat = _exportFormat == null ? null : (ServerReportExportFormats)_exportFormat.Value;

            // As with the other generate call, Value holds the content stream and the file name.
            var result = _serverReportsFacade.GenerateServerReportUnsafe(id, previewServerReportDto).Result.Item2;
            ThrowErrorIfFailure(result);

            var dao = new GenerateServerReportDao()
            {
                Content = ConvertToBytes(result.Value.Item1),
                FileName = result.Value.Item2
            };
            return MethodResultSerializer.SerializeSingle(dao);
        }

        //Асинхронная генерация отчета с использованием незащищённого метода
        public long Reports_GenerateAsyncServerReportUnsafe(int id, string displayName, object exportFormat, string objectIds, string reportParameters, string confRule, string customData,
            object runScriptTimeOut, bool isExclusiveRun)
        {
            // Same parsing and export-format handling as Reports_GenerateServerReportUnsafe, plus
            // a display name. The method returns the facade's long instead of content.
            var _exportFormat = ConvertEx.CheckNullableIntParameter(exportFormat, nameof(exportFormat));
            var objectIdsList = objectIds.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToList();
            var reportParametersDictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(reportParameters);

            var previewServerReportDto = new GenerateAsyncServerReportUnsafeDto()
            {
                DisplayName = displayName,
                PreviewData = new PreviewServerReportUnsafeDto()
                {
                    ObjectIds = objectIdsList,
                    ReportParameters = reportParametersDictionary,
                    ConfRule = JsonSerializer.Deserialize<ConfRuleDto>(confRule),
                    CustomData = customData,
                    RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
                    IsExclusiveRun = isExclusiveRun
                }
            };
            previewServerReportDto.ExportFormat = _exportFormat == null ? null : (ServerReportExportFormats)_exportFormat.Value;

            var result = _serverReportsFacade.GenerateAsyncServerReportUnsafe(id, previewServerReportDto).Result.Item2;
            ThrowErrorIfFailure(result);

            return result.Value;
        }

        #region Вспомогательные методы
        /// <summary>
        /// Overload for facade calls whose Result carries no value.
        /// </summary>
        private static void ThrowErrorIfFailure(Result result)
        {
            if (result.IsFailure)
                throw new InvalidOperationException(result.Error);
        }

        /// <summary>
        /// Generic overload that only checks for failure; the caller reads Value afterwards, which
        /// is reached only on success.
        /// </summary>
        private static void ThrowErrorIfFailure<T>(Result<T> result)
        {
            if (result.IsFailure)
                throw new InvalidOperationException(result.Error);
        }

        /// <summary>
        /// A null content means no new file, so no file name is required. When content is present,
        /// a null, empty or whitespace-only name throws. For example, content with the name "  "
        /// throws, while null content with a null name passes.
        /// </summary>
        private static void ThrowErrorIfContentFileNameIsEmpty(object content, string contentFileName)
        {
            if (content is null)
                return;

            if (string.IsNullOrWhiteSpace(contentFileName))
                throw new InvalidOperationException("Имя сохраняемого файла не может быть пустым при наличии нового файла");
        }

        //Конвертация в byte[]
        private static byte[]? ConvertToBytes(Stream stream)
        {
            // Copies the whole stream into memory and returns the bytes; an empty stream gives an
            // empty array.
            using var returnStream = new MemoryStream();
            // Putting the argument in a using declaration disposes the caller's stream when this
            // method returns.
            using var inputStream = stream;
            // Rewinding to 0 includes any bytes already read by the producer. It also requires a
            // seekable stream, because setting Position on a non-seekable stream throws
            // NotSupportedException.
            inputStream.Position = 0;
            inputStream.CopyTo(returnStream);
            return returnStream.ToArray();
        }
        #endregion
    }
}
