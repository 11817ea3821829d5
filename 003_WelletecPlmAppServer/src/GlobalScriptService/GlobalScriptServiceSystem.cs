/*
 * Adapts the loosely typed server-automation contract for script management onto GSSFacade. Each
 * public method turns its raw arguments (object-typed optional values, GUID strings, byte arrays,
 * jagged string arrays) into a request DTO and calls one facade method. It blocks on that method's
 * task with .Result and reads Item2 of the returned tuple as an Envelope. ThrowErrorIfFailure
 * turns an envelope error into an InvalidOperationException, so an enveloped call ends either in a
 * usable result or in an exception. Results are then mapped to DAOs and packed into a TableResult
 * by MethodResultSerializer, or returned as a plain id or string. The injected facade is the only
 * state the methods share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.GlobalScriptService;

/// <summary>
/// Implements IGlobalScriptServiceContract; the database session provider and HTTP context accessor
/// are only handed on to ServiceComponentBase, and every script operation here goes through the
/// facade.
/// </summary>
internal sealed class GlobalScriptServiceSystem : ServiceComponentBase, IGlobalScriptServiceContract
{
	/// <summary>
	/// The single dependency used by every public method; it is assigned once in the constructor
	/// and never replaced.
	/// </summary>
	private readonly GSSFacade _gssFacade;

	public GlobalScriptServiceSystem(DbSessionProvider dbSessionProvider, GSSFacade gssFacade, IHttpContextAccessor httpContextAccessor)
		: base(dbSessionProvider, httpContextAccessor)
	{
		_gssFacade = gssFacade;
	}

	public TableResult Scripts_GetEncodings()
	{
		// Item2 of the awaited tuple is the Envelope; Item1 is not read by any method in this
		// class.
		var results = _gssFacade.GetScriptEncodingsAsync().Result.Item2;
		// The error check has to come before reading results.Result, because the projection below
		// assumes a successful envelope.
		ThrowErrorIfFailure(results);

		// The Select is lazy, so ConvertToDao runs only when MethodResultSerializer enumerates the
		// sequence.
		var dtos = results.Result.Select(se => se.ConvertToDao());

		return MethodResultSerializer.SerializeList(dtos);
	}

	/// <summary>
	/// preBuildCommands must be a string[][] whose inner arrays each hold a command at index 0 and
	/// its arguments at index 1. Unlike Scripts_Register, this method has no null guard, so a null
	/// value makes the foreach throw.
	/// </summary>
	public int Scripts_RegisterType(string name, string description, string extension, string executeCommand, string executeArguments,
		int scriptBuildType, bool isInjectiveLib, object preBuildCommands, int scriptEncodingId, int scriptWorkArea)
	{
		var convertedPreBuildCommands = new List<ScriptRunDataDto>();
		// The cast fails with InvalidCastException if the caller passes any other shape, such as a
		// List or a one-dimensional string array.
		foreach (string[] commands in (string[][])preBuildCommands)
		{
			// Elements past index 1 are ignored, and an inner array shorter than two elements
			// throws IndexOutOfRangeException. For example, {{"build", "-x"}} becomes a single
			// ScriptRunDataDto with Command "build" and Arguments "-x".
			convertedPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
		}

		// Execution settings are nested under ScriptExecutionConfig. The int arguments are cast
		// straight to ScriptBuildTypes and ScriptWorkAreas, and an enum cast does not check that
		// the number is a defined member.
		var dto = new RegisterScriptTypeDto()
		{
			Name = name,
			Description = description,
			Extension = extension,
			ScriptExecutionConfig = new ScriptTypeExecutionConfigDto
			{
				ScriptRunData = new ScriptRunDataDto { Command = executeCommand, Arguments = executeArguments },
				PreBuildCommands = convertedPreBuildCommands,
				ScriptBuildType = (ScriptBuildTypes)scriptBuildType,
				IsInjectiveLib = isInjectiveLib
			},
			ScriptEncodingId = scriptEncodingId,
			ScriptWorkArea = (ScriptWorkAreas)scriptWorkArea
		};

		// Returns the id the facade reports for the new script type once the envelope has been
		// checked.
		var results = _gssFacade.RegisterScriptTypeAsync_V4(dto).Result.Item2;
		ThrowErrorIfFailure(results);

		return results.Result;
	}

	/// <summary>
	/// Mirrors Scripts_RegisterType, except that the encoding id is optional. It arrives as an
	/// object and is converted through ConvertEx.CheckNullableIntParameter, so a null can be passed
	/// through in the update DTO.
	/// </summary>
	public void Scripts_UpdateType(int id, string newName, string newDescription, string newExtension, string newExecuteCommand, string newExecuteArguments,
		int newScriptBuildType, bool newIsInjectiveLib, object newPreBuildCommands, object newScriptEncodingId, int newScriptWorkArea)
	{
		var convertedNewPreBuildCommands = new List<ScriptRunDataDto>();
		// The same string[][] precondition as in Scripts_RegisterType applies; a null value fails
		// here rather than meaning "no pre-build commands".
		foreach (string[] commands in (string[][])newPreBuildCommands)
		{
			convertedNewPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
		}

		var dto = new UpdateScriptTypeDto()
		{
			NewName = newName,
			NewDescription = newDescription,
			NewExtension = newExtension,
			NewScriptEncodingId = ConvertEx.CheckNullableIntParameter(newScriptEncodingId, nameof(newScriptEncodingId)),
			NewScriptExecutionConfig = new ScriptTypeExecutionConfigDto
			{
				ScriptRunData = new ScriptRunDataDto { Command = newExecuteCommand, Arguments = newExecuteArguments },
				PreBuildCommands = convertedNewPreBuildCommands,
				ScriptBuildType = (ScriptBuildTypes)newScriptBuildType,
				IsInjectiveLib = newIsInjectiveLib
			},
			NewScriptWorkArea = (ScriptWorkAreas)newScriptWorkArea
		};

		// The update has no return value, so the envelope is checked only for its error.
		var results = _gssFacade.UpdateScriptTypeAsync_V4(id, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_DeleteType(int id)
	{
		var results = _gssFacade.DeleteScriptTypeAsync(id).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public TableResult Scripts_GetAllTypes()
	{
		var results = _gssFacade.GetScriptTypesAsync_V4().Result.Item2;
		ThrowErrorIfFailure(results);

		var dtos = results.Result.Select(s => s.ConvertToDao());

		return MethodResultSerializer.SerializeList(dtos);
	}

	public TableResult Scripts_GetTypeById(int id)
	{
		var results = _gssFacade.GetScriptTypeByIdAsync_V4(id).Result.Item2;
		ThrowErrorIfFailure(results);

		// A single DTO is converted, not a sequence, so the result goes through SerializeSingle
		// rather than SerializeList.
		var dto = results.Result.ConvertToDao();

		return MethodResultSerializer.SerializeSingle(dto);
	}

	/// <summary>
	/// Optional values come in as object. The script-level execution config is built only when both
	/// scriptBuildType and isInjectiveLib are non-null; otherwise ScriptExecutionConfig stays null
	/// in the request.
	/// </summary>
	public int Scripts_Register(object content, string contentFileName, string name, string description, string executeFilePath, int typeId,
		string executeCommand, string executeArguments, object scriptBuildType, object isInjectiveLib, object preBuildCommands, object scriptEncodingId)
	{
		// Runs before the form file is built, so a non-empty upload always carries a usable file
		// name.
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		// The byte payload is wrapped as an IFormFile under the form field name "Content",
		// matching the shape the facade's DTOs take.
		var formFile = FormFileFactory.Create((byte[])content, contentFileName, "Content");
		ScriptExecutionConfigDto scriptExecutionConfigDto = null;
		// Both values are needed together: the build type becomes ScriptBuildType and the flag is
		// unboxed straight to bool, which throws InvalidCastException for any boxed type other
		// than bool.
		if (scriptBuildType != null && isInjectiveLib != null)
		{
			List<ScriptRunDataDto> convertedPreBuildCommands = null;
			// A missing preBuildCommands leaves PreBuildCommands null, not an empty list. The
			// request therefore tells "not supplied" (null) apart from "no commands" (an empty
			// string[][]).
			if (preBuildCommands != null)
			{
				convertedPreBuildCommands = new List<ScriptRunDataDto>();
				foreach (string[] commands in (string[][])preBuildCommands)
				{
					convertedPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
				}
			}
			scriptExecutionConfigDto = new ScriptExecutionConfigDto()
			{
				ScriptRunData = new ScriptRunDataDto { Command = executeCommand, Arguments = executeArguments },
				ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(scriptBuildType, nameof(scriptBuildType)),
				IsInjectiveLib = (bool)isInjectiveLib,
				PreBuildCommands = convertedPreBuildCommands
			};
		}
		// ScriptEncodingId goes through the nullable converter, so leaving it out is allowed,
		// while typeId is required as a plain int.
		var dto = new RegisterScriptDto
		{
			Content = formFile,
			Name = name,
			Description = description,
			ExecuteFilePath = executeFilePath,
			TypeId = typeId,
			ScriptExecutionConfig = scriptExecutionConfigDto,
			ScriptEncodingId = ConvertEx.CheckNullableIntParameter(scriptEncodingId, nameof(scriptEncodingId))
		};

		var results = _gssFacade.RegisterScriptAsync_V4(dto).Result.Item2;
		ThrowErrorIfFailure(results);

		return results.Result;
	}

	/// <summary>
	/// Follows the same argument conversion as Scripts_Register but targets the existing script id,
	/// and every field goes into the New* properties of ReplaceScriptDto.
	/// </summary>
	public string Scripts_Replace(int id, object newContent, string newContentFileName, string newName, string newDescription,
		int newTypeId, string newExecuteFilePath, string newExecuteCommand, string newExecuteArguments, object newScriptBuildType,
		object newIsInjectiveLib, object newPreBuildCommands, object newScriptEncodingId)
	{
		ThrowErrorIfContentFileNameIsEmpty(newContent, newContentFileName);
		var formFile = FormFileFactory.Create((byte[])newContent, newContentFileName, "Content");
		ScriptExecutionConfigDto scriptExecutionConfigDto = null;
		// As in Scripts_Register, the execution config is replaced only when both the build type
		// and the injective-lib flag are supplied.
		if (newScriptBuildType != null && newIsInjectiveLib != null)
		{
			List<ScriptRunDataDto> convertedPreBuildCommands = null;
			if (newPreBuildCommands != null)
			{
				convertedPreBuildCommands = new List<ScriptRunDataDto>();
				foreach (string[] commands in (string[][])newPreBuildCommands)
				{
					convertedPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
				}
			}

			scriptExecutionConfigDto = new ScriptExecutionConfigDto()
			{
				ScriptRunData = new ScriptRunDataDto { Command = newExecuteCommand, Arguments = newExecuteArguments },
				ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(newScriptBuildType, nameof(newScriptBuildType)),
				IsInjectiveLib = (bool)newIsInjectiveLib,
				PreBuildCommands = convertedPreBuildCommands
			};
		}
		var dto = new ReplaceScriptDto
		{
			NewContent = formFile,
			NewName = newName,
			NewDescription = newDescription,
			NewTypeId = newTypeId,
			NewExecuteFilePath = newExecuteFilePath,
			NewScriptExecutionConfig = scriptExecutionConfigDto,
			NewScriptEncodingId = ConvertEx.CheckNullableIntParameter(newScriptEncodingId, nameof(newScriptEncodingId))
		};

		var results = _gssFacade.ReplaceScriptAsync_V4(id, dto).Result.Item2;
		ThrowErrorIfFailure(results);

		// The facade result is formatted with the "D" specifier before it is returned to the
		// caller as a string.
		return results.Result.ToString("D");
	}

	/// <summary>
	/// Updates metadata and execution settings without new content, so no form file or type id is
	/// involved.
	/// </summary>
	public void Scripts_Update(int id, string newName, string newDescription,
		string newExecuteCommand, string newExecuteArguments, object newScriptBuildType, object newIsInjectiveLib,
		object newPreBuildCommands, object newScriptEncodingId)
	{
		ScriptExecutionConfigDto scriptExecutionConfigDto = null;
		// When either value is null, NewScriptExecutionConfig is sent as null, while name,
		// description and encoding are still sent.
		if (newScriptBuildType != null && newIsInjectiveLib != null)
		{
			List<ScriptRunDataDto> convertedNewPreBuildCommands = null;
			if (newPreBuildCommands != null)
			{
				convertedNewPreBuildCommands = new List<ScriptRunDataDto>();
				foreach (string[] commands in (string[][])newPreBuildCommands)
				{
					convertedNewPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
				}
			}

			scriptExecutionConfigDto = new ScriptExecutionConfigDto()
			{
				ScriptRunData = new ScriptRunDataDto { Command = newExecuteCommand, Arguments = newExecuteArguments },
				ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(newScriptBuildType, nameof(newScriptBuildType)),
				IsInjectiveLib = (bool)newIsInjectiveLib,
				PreBuildCommands = convertedNewPreBuildCommands
			};
		}
		var dto = new UpdateScriptDto
		{
			NewName = newName,
			NewDescription = newDescription,
			NewScriptExecutionConfig = scriptExecutionConfigDto,
			NewScriptEncodingId = ConvertEx.CheckNullableIntParameter(newScriptEncodingId, nameof(newScriptEncodingId))
		};

		var results = _gssFacade.UpdateScriptAsync_V4(id, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_UpdateMainFilePath(int id, string newExecuteFilePath)
	{
		// Only the execute-file path is sent; no other script field is touched by this call.
		var dto = new UpdateScriptMainFilePathDto
		{
			NewExecuteFilePath = newExecuteFilePath
		};

		var results = _gssFacade.UpdateMainFilePathAsync(id, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_Delete(int id)
	{
		var results = _gssFacade.DeleteScriptAsync_V4(id).Result.Item2;
		ThrowErrorIfFailure(results);
	}


	public TableResult Scripts_GetAll()
	{
		var results = _gssFacade.GetScriptsAsync_V4().Result.Item2;
		ThrowErrorIfFailure(results);

		var dtos = results.Result.Select(s => s.ConvertToDao());

		return MethodResultSerializer.SerializeList(dtos);
	}

	public TableResult Scripts_GetById(int id)
	{
		var results = _gssFacade.GetScriptByIdAsync_V4(id).Result.Item2;
		ThrowErrorIfFailure(results);

		var dto = results.Result.ConvertToDao();

		return MethodResultSerializer.SerializeSingle(dto);
	}

	/// <summary>
	/// The GUID string is converted by ConvertEx before the facade call, so a malformed value is
	/// handled there and no facade request is made.
	/// </summary>
	public TableResult Scripts_GetByFolderGuid(string guid)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.GetScriptByFolderGuidAsync_V4(guidEx).Result.Item2;
		ThrowErrorIfFailure(results);

		var dto = results.Result.ConvertToDao();

		return MethodResultSerializer.SerializeSingle(dto);
	}

	/// <summary>
	/// The facade returns a stream together with a file name. The stream is read completely into
	/// bytes so that the archive can travel inside a serialized TableResult.
	/// </summary>
	public TableResult Scripts_DownloadArchive(int id)
	{
		var results = _gssFacade.DownloadScriptArchiveAsync(id).Result.Item2;
		ThrowErrorIfFailure(results);

		// Tuple deconstruction; ConvertToBytes takes ownership of the stream and disposes it.
		var (stream, fileName) = results.Result;

		var downloadResult = new DownloadScriptComponentDao()
		{
			Content = ConvertToBytes(stream),
			FileName = fileName
		};

		return MethodResultSerializer.SerializeSingle(downloadResult);
	}

	/// <summary>
	/// The run request carries connection details for the target server and session. The session
	/// GUID and the timeout are optional and go through the nullable converters, while
	/// isExclusiveRun is always sent.
	/// </summary>
	public string Scripts_Run(int id, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData,
		object runScriptTimeOut, bool isExclusiveRun)
	{
		var dto = new RunScriptDto
		{
			ServerAddress = serverAddress,
			SessionGuid = ConvertEx.CheckNullableGuidParameter(sessionGuid, nameof(sessionGuid)),
			DatabaseName = databaseName,
			UserLogin = userLogin,
			UserPassword = userPassword,
			UserData = userData,
			RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
			IsExclusiveRun = isExclusiveRun
		};

		var results = _gssFacade.RunScriptAsync_V4(id, dto).Result.Item2;
		ThrowErrorIfFailure(results);

		// Returns the facade's string result unchanged after the envelope check.
		return results.Result;
	}
	/// <summary>
	/// Combines the upload handling of Scripts_Register with the run arguments of Scripts_Run in a
	/// single RunScriptOnTheFlyDto, so the content is run without being registered under an id
	/// first.
	/// </summary>
	public string Scripts_RunOnTheFly(object content, string contentFileName, string executeFilePath, int typeId,
		string executeCommand, string executeArguments, object scriptBuildType, object isInjectiveLib, object preBuildCommands,
		object scriptEncodingId, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData,
		object runScriptTimeOut, bool isExclusiveRun)
	{
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		var formFile = FormFileFactory.Create((byte[])content, contentFileName, "Content");
		ScriptExecutionConfigDto scriptExecutionConfigDto = null;
		// The same rule as for registration: a script-level config exists only when both the build
		// type and the injective-lib flag are present.
		if (scriptBuildType != null && isInjectiveLib != null)
		{
			List<ScriptRunDataDto> convertedPreBuildCommands = null;
			if (preBuildCommands != null)
			{
				convertedPreBuildCommands = new List<ScriptRunDataDto>();
				foreach (string[] commands in (string[][])preBuildCommands)
				{
					convertedPreBuildCommands.Add(new ScriptRunDataDto { Command = commands[0], Arguments = commands[1] });
				}
			}
			scriptExecutionConfigDto = new ScriptExecutionConfigDto()
			{
				ScriptRunData = new ScriptRunDataDto { Command = executeCommand, Arguments = executeArguments },
				ScriptBuildType = (ScriptBuildTypes)ConvertEx.CheckIntParameter(scriptBuildType, nameof(scriptBuildType)),
				IsInjectiveLib = (bool)isInjectiveLib,
				PreBuildCommands = convertedPreBuildCommands
			};
		}
		var dto = new RunScriptOnTheFlyDto
		{
			Content = formFile,
			ExecuteFilePath = executeFilePath,
			TypeId = typeId,
			ScriptExecutionConfig = scriptExecutionConfigDto,
			ScriptEncodingId = ConvertEx.CheckNullableIntParameter(scriptEncodingId, nameof(scriptEncodingId)),
			ServerAddress = serverAddress,
			SessionGuid = ConvertEx.CheckNullableGuidParameter(sessionGuid, nameof(sessionGuid)),
			DatabaseName = databaseName,
			UserLogin = userLogin,
			UserPassword = userPassword,
			UserData = userData,
			RunScriptTimeOut = ConvertEx.CheckNullableIntParameter(runScriptTimeOut, nameof(runScriptTimeOut)),
			IsExclusiveRun = isExclusiveRun
		};

		var results = _gssFacade.RunScriptOnTheFlyAsync(dto).Result.Item2;
		ThrowErrorIfFailure(results);

		return results.Result;
	}

	public TableResult Scripts_GetFolderStructure(string guid)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.GetScriptFolderStructureAsync(guidEx).Result.Item2;
		ThrowErrorIfFailure(results);

		// ConvertToComponentDaos yields a collection of component DAOs, which is why SerializeList
		// is used for a single folder GUID.
		var dto = results.Result.ConvertToComponentDaos();

		return MethodResultSerializer.SerializeList(dto);
	}

	/// <summary>
	/// Downloads one file from the script folder named by the GUID, given its path inside that
	/// folder, and returns its bytes plus file name in the same DAO the archive download uses.
	/// </summary>
	public TableResult Scripts_DownloadFolderFile(string guid, string path)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.DownloadScriptFolderFileAsync(guidEx, path).Result.Item2;
		ThrowErrorIfFailure(results);

		var (stream, fileName) = results.Result;

		var downloadResult = new DownloadScriptComponentDao()
		{
			Content = ConvertToBytes(stream),
			FileName = fileName
		};

		return MethodResultSerializer.SerializeSingle(downloadResult);
	}

	/// <summary>
	/// Same flow as Scripts_DownloadFolderFile, but the facade packages a whole directory, and the
	/// stream it returns is buffered the same way.
	/// </summary>
	public TableResult Scripts_DownloadFolderDirectory(string guid, string path)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.DownloadScriptFolderDirectoryAsync(guidEx, path).Result.Item2;
		ThrowErrorIfFailure(results);

		var (stream, fileName) = results.Result;

		var downloadResult = new DownloadScriptComponentDao()
		{
			Content = ConvertToBytes(stream),
			FileName = fileName
		};

		return MethodResultSerializer.SerializeSingle(downloadResult);
	}

	public void Scripts_CreateArchiveDirectory(string guid, string parentDirectoryPath, string directoryName,
		object content, string contentFileName, bool extractArchive)
	{
		// Null content is allowed here: the check passes, and the ternary below sends a null form
		// file, so the directory can be created with no uploaded payload.
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		// When content is present it is cast to byte[], and any other type throws
		// InvalidCastException.
		IFormFile formFile = content == null ? null : FormFileFactory.Create((byte[])content, contentFileName, "Content");
		var dto = new CreateArchiveDirectoryDto
		{
			Content = formFile,
			ParentDirectoryPath = parentDirectoryPath,
			DirectoryName = directoryName,
			ExtractArchive = extractArchive
		};

		var results = _gssFacade.CreateArchiveDirectoryAsync(guidEx, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_CreateArchiveFile(string guid, string parentDirectoryPath,
		object content, string contentFileName, bool extractArchive)
	{
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		// Unlike Scripts_CreateArchiveDirectory, the content is wrapped without a null test,
		// because creating a file is meant to supply content.
		var formFile = FormFileFactory.Create((byte[])content, contentFileName, "Content");
		var dto = new CreateArchiveFileDto
		{
			Content = formFile,
			ParentDirectoryPath = parentDirectoryPath,
			ExtractArchive = extractArchive
		};

		var results = _gssFacade.CreateArchiveFileAsync(guidEx, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	/// <summary>
	/// The existing directoryPath goes to the facade as its own argument, while the DTO carries
	/// only the new path, the optional new content and the extract flag.
	/// </summary>
	public void Scripts_UpdateArchiveDirectory(string guid, string directoryPath, string newDirectoryPath,
		object content, string contentFileName, bool extractArchive)
	{
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		IFormFile formFile = content == null ? null : FormFileFactory.Create((byte[])content, contentFileName, "Content");
		var dto = new UpdateArchiveDirectoryDto
		{
			NewContent = formFile,
			NewDirectoryPath = newDirectoryPath,
			ExtractArchive = extractArchive
		};

		var results = _gssFacade.UpdateArchiveDirectoryAsync(guidEx, directoryPath, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	/// <summary>
	/// Mirrors Scripts_UpdateArchiveDirectory for a single file: the old path is a separate
	/// argument, and null content leaves NewContent null.
	/// </summary>
	public void Scripts_UpdateArchiveFile(string guid, string filePath, string newFilePath,
		object content, string contentFileName, bool extractArchive)
	{
		ThrowErrorIfContentFileNameIsEmpty(content, contentFileName);
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		IFormFile formFile = content == null ? null : FormFileFactory.Create((byte[])content, contentFileName, "Content");
		var dto = new UpdateArchiveFileDto
		{
			NewContent = formFile,
			NewFilePath = newFilePath,
			ExtractArchive = extractArchive
		};

		var results = _gssFacade.UpdateArchiveFileAsync(guidEx, filePath, dto).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_DeleteArchiveDirectory(string guid, string directoryPath)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.DeleteArchiveDirectoryAsync(guidEx, directoryPath).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public void Scripts_DeleteArchiveFile(string guid, string filePath)
	{
		var guidEx = ConvertEx.CheckGuidParameter(guid, nameof(guid));
		var results = _gssFacade.DeleteArchiveFileAsync(guidEx, filePath).Result.Item2;
		ThrowErrorIfFailure(results);
	}

	public TableResult GSSHealthCheck()
	{
		var results = _gssFacade.HealthCheck().Result.Item2;
		ThrowErrorIfFailure(results);

		var dto = results.Result.ConvertToDao();

		return MethodResultSerializer.SerializeSingle(dto);
	}

	/// <summary>
	/// Forwards directly to the facade without an envelope, so no error check applies to this call.
	/// </summary>
	public string GetGlobalScriptServiceUrl() => _gssFacade.GetGlobalScriptServiceUrl();

	public TableResult Scripts_GetMainFiles(int id)
	{
		var results = _gssFacade.GetScriptMainFiles(id).Result.Item2;
		ThrowErrorIfFailure(results);

		var dtos = results.Result.Select(s => s.ConvertToDao());

		return MethodResultSerializer.SerializeList(dtos);
	}

	/// <summary>
	/// Shared by every enveloped call. It throws InvalidOperationException with the envelope's
	/// Error text as the message, and it returns quietly when HasError is false.
	/// </summary>
	private static void ThrowErrorIfFailure<T>(Envelope<T> envelope)
	{
		if (envelope.HasError)
		{
			throw new InvalidOperationException(envelope.Error);
		}
	}

	/// <summary>
	/// Guards the uploads: null content always passes, and non-null content with a null, empty or
	/// whitespace-only file name throws InvalidOperationException with a fixed message.
	/// </summary>
	private static void ThrowErrorIfContentFileNameIsEmpty(object content, string contentFileName)
	{
		if (content == null)
		{
			return;
		}
		if (string.IsNullOrWhiteSpace(contentFileName))
		{
			throw new InvalidOperationException("Имя сохраняемого файла не может быть пустым при наличии нового файла");
		}
	}

	/// <summary>
	/// Buffers a facade stream into a byte array. The second using disposes the caller's stream
	/// once it has been copied.
	/// </summary>
	private static byte[] ConvertToBytes(Stream stream)
	{
		using (var memoryStream = new MemoryStream())
		using (var streamWraper = stream)
		{
			// Rewinds before copying, so data the facade has already read past is still included.
			// Setting Position requires a seekable stream, and a non-seekable one throws
			// NotSupportedException.
			streamWraper.Position = 0;
			streamWraper.CopyTo(memoryStream);

			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// The workArea filter is optional: null is passed to the facade as a null ScriptWorkAreas, and
	/// an int is cast to the enum. The V5 facade call and ConvertToDao_V5 are used instead of their
	/// V4 counterparts.
	/// </summary>
	public TableResult Scripts_GetAllTypesEx(object workArea)
	{
		var convertedWorkArea = ConvertEx.CheckNullableIntParameter(workArea, nameof(workArea));
		var results = _gssFacade.GetScriptTypesAsync_V5(convertedWorkArea == null ? null : (ScriptWorkAreas)convertedWorkArea).Result.Item2;
		ThrowErrorIfFailure(results);

		var dtos = results.Result.Select(s => s.ConvertToDao_V5());

		return MethodResultSerializer.SerializeList(dtos);
	}

	/// <summary>
	/// Same filter handling as Scripts_GetAllTypesEx, applied to scripts rather than script types,
	/// with V5 results mapped through ConvertToDao_V5.
	/// </summary>
	public TableResult Scripts_GetAllEx(object workArea)
	{
		var convertedWorkArea = ConvertEx.CheckNullableIntParameter(workArea, nameof(workArea));
		var results = _gssFacade.GetScriptsAsync_V5(convertedWorkArea == null ? null : (ScriptWorkAreas)convertedWorkArea).Result.Item2;
		ThrowErrorIfFailure(results);

		var dtos = results.Result.Select(s => s.ConvertToDao_V5());

		return MethodResultSerializer.SerializeList(dtos);
	}
}
