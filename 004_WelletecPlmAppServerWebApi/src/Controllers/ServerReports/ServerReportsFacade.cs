/*
 * Coordinates server reports, each pairing a script run by the script service (_gssFacade) with a
 * server template held by the report service (_grsFacade), and stores them through
 * ReportRepository. Every public method returns a status code with a CSharpFunctionalExtensions
 * Result: 409 for name or update conflicts, 404 for missing records, 400 for failed downstream
 * calls, 422 for unsupported template types or formats, and 200 on success. Registration stores
 * the script's folder GUID and the template's archive GUID on the report. Later generate and
 * preview calls use those GUIDs to find the script and template again. Synchronous generation runs
 * the script and passes its text output to the template service, while the async path saves an
 * AsyncTaskServerReport and starts a script batch. The _V5 variants differ from their counterparts
 * only in input DTO type and which script-service calls they make.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.ServerReports;
using Welletec.Plm.AppServer.WebApi.Enums;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServerReports;
using Report = Welletec.Plm.AppServer.WebApi.Entities.Report;

public sealed class ServerReportsFacade
{
    /// <summary>
    /// Each dependency is set once in the constructor and never reassigned. The facades return
    /// tuples that are unpacked with Item2, so their own status codes are dropped and this class
    /// chooses its own.
    /// </summary>
    private readonly GSSFacade _gssFacade;
    private readonly GlobalReportServiceFacade _grsFacade;
    private readonly ReportRepository _reportRepository;
    /// <summary>
    /// Supplies the current server address, session and database name used to build script requests
    /// in the async and Unsafe paths.
    /// </summary>
    private readonly IMainSystemConnectionContract _mainSystemConnection;
    /// <summary>
    /// Holds the AsyncTaskServerReport records created by GenerateAsyncServerReport; that method
    /// returns the saved task's Id.
    /// </summary>
    private readonly AsyncTaskRepository _asyncTaskRepository;

    public ServerReportsFacade(
        GSSFacade gssFacade,
        GlobalReportServiceFacade grsFacade,
        ReportRepository reportRepository,
        IMainSystemConnectionContract mainSystemConnection,
        AsyncTaskRepository asyncTaskRepository)
    {
        _gssFacade = gssFacade;
        _grsFacade = grsFacade;
        _reportRepository = reportRepository;
        _mainSystemConnection = mainSystemConnection;
        _asyncTaskRepository = asyncTaskRepository;
    }

    /// <summary>
    /// Registers a new script through the V4 API and a new server template, then builds the report
    /// from both. The two local functions adapt the V4 calls to the delegate shapes
    /// RegisterInternal expects, so the shared pipeline needs no knowledge of API versions.
    /// </summary>
    public async Task<(int, Result<int>)> Register(RegisterServerReportByScriptAndReportTemplateDto item)
    {
        async Task<Envelope<int>> RegisterScript() =>
            (await _gssFacade.RegisterScriptAsync_V4(item.RegisterScriptData)).Item2;

        // Reads back the script just registered to get its FolderGuid, which becomes the report's
        // ScriptGuid.
        async Task<Guid> GetScriptFolderGuidById(int scriptId) =>
            (await _gssFacade.GetScriptByIdAsync_V4(scriptId)).Item2.Result.FolderGuid;

        return await RegisterInternal(
            item.Name,
            item.Description,
            item.FolderId,
            item.RegisterReportTemplateData,
            item.UsageType,
            RegisterScript,
            GetScriptFolderGuidById);
    }

    /// <summary>
    /// Same flow as the first Register, taking the V5 DTO and sending script registration and
    /// lookup through the V5 script-service API.
    /// </summary>
    public async Task<(int, Result<int>)> Register_V5(RegisterServerReportByScriptAndReportTemplateDto_V5 item)
    {
        async Task<Envelope<int>> RegisterScript() =>
            (await _gssFacade.RegisterScriptAsync_V5(item.RegisterScriptData)).Item2;

        async Task<Guid> GetScriptFolderGuidById(int scriptId) =>
            (await _gssFacade.GetScriptByIdAsync_V5(scriptId)).Item2.Result.FolderGuid;

        return await RegisterInternal(
            item.Name,
            item.Description,
            item.FolderId,
            item.RegisterReportTemplateData,
            item.UsageType,
            RegisterScript,
            GetScriptFolderGuidById);
    }

    /// <summary>
    /// Shared pipeline when a new template is registered. It checks that the name is free,
    /// registers the script and resolves its folder GUID, then registers the template and reloads
    /// it to read its archive GUID and file details. Finally it builds, fills and saves the report.
    /// Each failed step returns early, and because the report repository is written only in the
    /// last step, an early return saves no report.
    /// </summary>
    private async Task<(int, Result<int>)> RegisterInternal(string name, string? description, int? folderId,
        RegisterServerTemplateDto registerReportTemplateData,
        ObjectUsageTypes usageType,
        Func<Task<Envelope<int>>> registerScriptFunc,
        Func<int, Task<Guid>> getScriptFolderGuidByIdFunc)
    {
        // Runs first so that a name already taken in the target folder is rejected with 409 before
        // any downstream service is called.
        var canRegisterResult = _reportRepository.CanRegisterReport(name, folderId);
        if (canRegisterResult.IsFailure)
            return (409, Result.Failure<int>(canRegisterResult.Error));

        var registerScriptResult = await registerScriptFunc.Invoke();
        if (registerScriptResult.HasError)
            return (400, Result.Failure<int>(registerScriptResult.Error));

        // The report keeps the script's FolderGuid, not its numeric Id. GenerateServerReport and
        // the other run paths later resolve it with GetScriptByFolderGuidAsync.
        var scriptGuid = await getScriptFolderGuidByIdFunc.Invoke(registerScriptResult.Result);

        var registerReportTemplateResult = (await _grsFacade.RegisterServerTemplate(registerReportTemplateData)).Item2;
        if (registerReportTemplateResult.IsFailure)
            return (400, Result.Failure<int>(registerReportTemplateResult.Error));

        // The registration result carries only the template Id. The template is fetched again here
        // for the ArchiveGuid, Name, FileName, FilePath, Description and Type used below.
        var getReportTemplateResult = _grsFacade.GetServerTemplateById(registerReportTemplateResult.Value).Item2;
        var reportTemplate = getReportTemplateResult.Value;

        // ArchiveGuid is nullable on the template. Reading Value after the null-forgiving operator
        // throws InvalidOperationException if it is null.
        var archiveGuid = reportTemplate.ArchiveGuid!.Value;
        var createServerReportResult = Report.CreateServerReport(
            name, folderId, usageType, archiveGuid, scriptGuid);
        if (createServerReportResult.IsFailure)
            return (400, Result.Failure<int>(createServerReportResult.Error));

        var serverReport = createServerReportResult.Value;

        // Checked before SetDescription and SetTemplate, so a rejected template name or file name
        // returns 400 before the report is changed or saved.
        var canSetTemplateResult = serverReport.CanSetTemplate(reportTemplate.Name, reportTemplate.FileName);
        if (canSetTemplateResult.IsFailure)
            return (400, Result.Failure<int>(canSetTemplateResult.Error));

        serverReport.SetDescription(description);
        serverReport.SetTemplate(reportTemplate.FileName, reportTemplate.FilePath,
            reportTemplate.Name, reportTemplate.Description, reportTemplate.Type);

        // The Id returned below is read only after this Save.
        _reportRepository.Save(serverReport);

        return (200, Result.Success(serverReport.Id));
    }

    /// <summary>
    /// Registers a new V4 script but reuses an existing server template named by its archive GUID.
    /// This goes to the RegisterInternal overload that takes a Guid.
    /// </summary>
    public async Task<(int, Result<int>)> Register(RegisterServerReportByScriptAndReportTemplateIdDto item)
    {
        async Task<Envelope<int>> RegisterScript() =>
            (await _gssFacade.RegisterScriptAsync_V4(item.RegisterScriptData)).Item2;

        async Task<Guid> GetScriptFolderGuidById(int scriptId) =>
            (await _gssFacade.GetScriptByIdAsync_V4(scriptId)).Item2.Result.FolderGuid;

        return await RegisterInternal(
            item.Name,
            item.Description,
            item.FolderId,
            item.ArchiveGuid,
            item.UsageType,
            RegisterScript,
            GetScriptFolderGuidById);
    }

    /// <summary>
    /// V5 counterpart of the archive-GUID Register, using the V5 DTO and V5 script-service calls.
    /// </summary>
    public async Task<(int, Result<int>)> Register_V5(RegisterServerReportByScriptAndReportTemplateIdDto_V5 item)
    {
        async Task<Envelope<int>> RegisterScript() =>
            (await _gssFacade.RegisterScriptAsync_V5(item.RegisterScriptData)).Item2;

        async Task<Guid> GetScriptFolderGuidById(int scriptId) =>
            (await _gssFacade.GetScriptByIdAsync_V5(scriptId)).Item2.Result.FolderGuid;

        return await RegisterInternal(
            item.Name,
            item.Description,
            item.FolderId,
            item.ArchiveGuid,
            item.UsageType,
            RegisterScript,
            GetScriptFolderGuidById);
    }

    /// <summary>
    /// Pipeline for an existing template. Unlike the other overload, it looks the template up by
    /// archive GUID and returns 404 if it is missing, and it stores the caller's GUID itself on the
    /// report.
    /// </summary>
    private async Task<(int, Result<int>)> RegisterInternal(string name, string? description, int? folderId,
        Guid serverTemplateArchiveGuid,
        ObjectUsageTypes usageType,
        Func<Task<Envelope<int>>> registerScriptFunc,
        Func<int, Task<Guid>> getScriptFolderGuidByIdFunc)
    {
        var canRegisterResult = _reportRepository.CanRegisterReport(name, folderId);
        if (canRegisterResult.IsFailure)
            return (409, Result.Failure<int>(canRegisterResult.Error));

        var registerScriptResult = await registerScriptFunc.Invoke();
        if (registerScriptResult.HasError)
            return (400, Result.Failure<int>(registerScriptResult.Error));

        var scriptGuid = await getScriptFolderGuidByIdFunc.Invoke(registerScriptResult.Result);

        // This lookup comes after script registration, so a missing template is detected only
        // after the script has been registered.
        var getReportTemplateResult = _grsFacade.GetServerTemplateByArchiveGuid(serverTemplateArchiveGuid).Item2;
        if (getReportTemplateResult.IsFailure)
            return (404, Result.Failure<int>(getReportTemplateResult.Error));

        var reportTemplate = getReportTemplateResult.Value;

        var createServerReportResult = Report.CreateServerReport(
            name, folderId, usageType, serverTemplateArchiveGuid, scriptGuid);
        if (createServerReportResult.IsFailure)
            return (400, Result.Failure<int>(createServerReportResult.Error));

        var serverReport = createServerReportResult.Value;

        var canSetTemplateResult = serverReport.CanSetTemplate(reportTemplate.Name, reportTemplate.FileName);
        if (canSetTemplateResult.IsFailure)
            return (400, Result.Failure<int>(canSetTemplateResult.Error));

        serverReport.SetDescription(description);
        serverReport.SetTemplate(reportTemplate.FileName, reportTemplate.FilePath,
            reportTemplate.Name, reportTemplate.Description, reportTemplate.Type);
        _reportRepository.Save(serverReport);

        return (200, Result.Success(serverReport.Id));
    }

    /// <summary>
    /// Uses an existing script, given by its folder GUID, together with a newly registered
    /// template. The script is only checked for existence (404 otherwise), and item.ScriptGuid is
    /// stored as is, the same kind of value RegisterInternal stores for a new script.
    /// </summary>
    public async Task<(int, Result<int>)> Register(RegisterServerReportByScriptIdAndReportTemplateDto item)
    {
        var canRegisterResult = _reportRepository.CanRegisterReport(item.Name, item.FolderId);
        if (canRegisterResult.IsFailure)
            return (409, Result.Failure<int>(canRegisterResult.Error));

        var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(item.ScriptGuid)).Item2;
        if (getScriptResult.HasError)
            return (404, Result.Failure<int>(getScriptResult.Error));

        var registerReportTemplateResult = (await _grsFacade.RegisterServerTemplate(item.RegisterReportTemplateData)).Item2;
        if (registerReportTemplateResult.IsFailure)
            return (400, Result.Failure<int>(registerReportTemplateResult.Error));

        var getReportTemplateResult = _grsFacade.GetServerTemplateById(registerReportTemplateResult.Value).Item2;
        var reportTemplate = getReportTemplateResult.Value;

        var archiveGuid = reportTemplate.ArchiveGuid!.Value;
        var createServerReportResult = Report.CreateServerReport(
            item.Name, item.FolderId, item.UsageType, 
            archiveGuid, item.ScriptGuid);
        if (createServerReportResult.IsFailure)
            return (400, Result.Failure<int>(createServerReportResult.Error));

        var serverReport = createServerReportResult.Value;

        var canSetTemplateResult = serverReport.CanSetTemplate(reportTemplate.Name, reportTemplate.FileName);
        if (canSetTemplateResult.IsFailure)
            return (400, Result.Failure<int>(canSetTemplateResult.Error));

        serverReport.SetDescription(item.Description);
        serverReport.SetTemplate(reportTemplate.FileName, reportTemplate.FilePath,
            reportTemplate.Name, reportTemplate.Description, reportTemplate.Type);

        _reportRepository.Save(serverReport);

        return (200, Result.Success(serverReport.Id));
    }

    /// <summary>
    /// Both parts already exist. The script folder GUID and the template archive GUID are each
    /// checked (404 on a miss), then stored on the report unchanged.
    /// </summary>
    public async Task<(int, Result<int>)> Register(RegisterServerReportByScriptIdAndReportTemplateIdDto item)
    {
        var canRegisterResult = _reportRepository.CanRegisterReport(item.Name, item.FolderId);
        if (canRegisterResult.IsFailure)
            return (409, Result.Failure<int>(canRegisterResult.Error));

        var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(item.ScriptGuid)).Item2;
        if (getScriptResult.HasError)
            return (404, Result.Failure<int>(getScriptResult.Error));

        var getReportTemplateResult = _grsFacade.GetServerTemplateByArchiveGuid(item.ArchiveGuid).Item2;
        if (getReportTemplateResult.IsFailure)
            return (404, Result.Failure<int>(getReportTemplateResult.Error));

        var reportTemplate = getReportTemplateResult.Value;

        var createServerReportResult = Report.CreateServerReport(
            item.Name, item.FolderId, item.UsageType, item.ArchiveGuid, item.ScriptGuid);
        if (createServerReportResult.IsFailure)
            return (400, Result.Failure<int>(createServerReportResult.Error));

        var serverReport = createServerReportResult.Value;

        var canSetTemplateResult = serverReport.CanSetTemplate(reportTemplate.Name, reportTemplate.FileName);
        if (canSetTemplateResult.IsFailure)
            return (400, Result.Failure<int>(canSetTemplateResult.Error));

        serverReport.SetDescription(item.Description);
        serverReport.SetTemplate(reportTemplate.FileName, reportTemplate.FilePath,
            reportTemplate.Name, reportTemplate.Description, reportTemplate.Type);

        _reportRepository.Save(serverReport);

        return (200, Result.Success(serverReport.Id));
    }

    /// <summary>
    /// Replaces all of the report's editable fields at once. The new script and the new template
    /// must both exist, and the template's name and file name must pass CanSetTemplate before any
    /// field is touched.
    /// </summary>
    public async Task<(int, Result)> Update(int id, UpdateServerReportDto item)
    {
        var getServerReportResult = _reportRepository.GetServerReportById(id);
        if (getServerReportResult.IsFailure)
            return (404, Result.Failure(getServerReportResult.Error));

        var serverReport = getServerReportResult.Value;
        var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(item.NewScriptGuid)).Item2;
        if (getScriptResult.HasError)
            return (404, Result.Failure(getScriptResult.Error));

        var getReportTemplateResult = _grsFacade.GetServerTemplateByArchiveGuid(item.NewArchiveGuid).Item2;
        if (getReportTemplateResult.IsFailure)
            return (404, Result.Failure(getReportTemplateResult.Error));

        var reportTemplate = getReportTemplateResult.Value;

        var canSetTemplateResult = serverReport.CanSetTemplate(reportTemplate.Name, reportTemplate.FileName);
        if (canSetTemplateResult.IsFailure)
            return (400, Result.Failure(canSetTemplateResult.Error));

        // The entity is changed in memory before CanUpdate runs, so the check judges the report as
        // it would be saved. If that check fails with 409, the changes are not saved.
        serverReport.Name = item.NewName;
        serverReport.ParentId = item.NewFolderId;
        serverReport.UsageType = item.NewUsageType;
        serverReport.SetDescription(item.NewDescription);
        serverReport.SetArchiveGuid(item.NewArchiveGuid);
        serverReport.SetScriptGuid(item.NewScriptGuid);
        serverReport.SetTemplate(reportTemplate.FileName, reportTemplate.FilePath,
            reportTemplate.Name, reportTemplate.Description, reportTemplate.Type);

        var canUpdateResult = _reportRepository.CanUpdate(serverReport);
        if (canUpdateResult.IsFailure)
            return (409, Result.Failure(canUpdateResult.Error));

        _reportRepository.Save(serverReport);

        return (200, Result.Success());
    }

    /// <summary>
    /// An unknown id gives 404; otherwise the report is removed through the repository and 200 is
    /// returned.
    /// </summary>
    public (int, Result) Delete(int id)
    {
        var getServerReportResult = _reportRepository.GetServerReportById(id);
        if (getServerReportResult.IsFailure)
            return (404, Result.Failure(getServerReportResult.Error));

        _reportRepository.Delete(getServerReportResult.Value);

        return (200, Result.Success());
    }

    /// <summary>
    /// Always returns 200; an empty list is still a success.
    /// </summary>
    public (int, Result<IReadOnlyList<Report>>) GetAll()
    {
        var reports = _reportRepository.GetAllServerReports();

        return (200, Result.Success(reports));
    }

    /// <summary>
    /// Passes the repository result through unchanged and only adds the status code: 404 on
    /// failure, 200 on success.
    /// </summary>
    public (int, Result<Report>) GetById(int id)
    {
        var getServerReportByIdResult = _reportRepository.GetServerReportById(id);
        if (!getServerReportByIdResult.IsSuccess)
            return (404, getServerReportByIdResult);

        return (200, getServerReportByIdResult);
    }

    /// <summary>
    /// Export formats come from the template type stored on the report, read as a file extension,
    /// without calling the template service. An extension that FromExtension rejects gives 422.
    /// </summary>
    public (int, Result<IReadOnlyList<ServerReportExportFormat>>) GetExportFormatsByServerReportId(int serverReportId)
    {
        var getReportByIdResult = _reportRepository.GetServerReportById(serverReportId);
        if (getReportByIdResult.IsFailure)
            return (404, Result.Failure<IReadOnlyList<ServerReportExportFormat>>(getReportByIdResult.Error));

        var getServerTemplateTypeResult = ServerTemplateType.FromExtension(getReportByIdResult.Value.TemplateType);
        if (getServerTemplateTypeResult.IsFailure)
            return (422, Result.Failure<IReadOnlyList<ServerReportExportFormat>>(getServerTemplateTypeResult.Error));

        return (200, Result.Success(getServerTemplateTypeResult.Value.ExportFormats));
    }

    /// <summary>
    /// Synchronous generation through the V4 script API. The local RunScript finds the script by
    /// folder GUID, runs it with the caller's RunScriptData and returns its text output. It returns
    /// 404 or 400 on failure, and GenerateServerReportInternal passes those codes on unchanged.
    /// </summary>
    public async Task<(int, Result<(Stream, string)>)> GenerateServerReport(int id, GenerateServerReportDto item)
    {
        async Task<(int, Result<string>)> RunScript(Guid folderGuid)
        {
            var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(folderGuid)).Item2;
            if (getScriptResult.HasError)
                return (404, Result.Failure<string>(getScriptResult.Error));

            var runScriptResult = (await _gssFacade.RunScriptAsync_V4(getScriptResult.Result.Id, item.RunScriptData)).Item2;
            if (runScriptResult.HasError)
                return (400, Result.Failure<string>(runScriptResult.Error));

            return (200, Result.Success(runScriptResult.Result));
        }

        return await GenerateServerReportInternal(id, item.ExportFormat, RunScript);
    }

    /// <summary>
    /// V5 counterpart of GenerateServerReport; only the script lookup and run calls use the V5 API.
    /// </summary>
    public async Task<(int, Result<(Stream, string)>)> GenerateServerReport_V5(int id, GenerateServerReportDto item)
    {
        async Task<(int, Result<string>)> RunScript(Guid folderGuid)
        {
            var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V5(folderGuid)).Item2;
            if (getScriptResult.HasError)
                return (404, Result.Failure<string>(getScriptResult.Error));

            var runScriptResult = (await _gssFacade.RunScriptAsync_V5(getScriptResult.Result.Id, item.RunScriptData)).Item2;
            if (runScriptResult.HasError)
                return (400, Result.Failure<string>(runScriptResult.Error));

            return (200, Result.Success(runScriptResult.Result));
        }

        return await GenerateServerReportInternal(id, item.ExportFormat, RunScript);
    }

    /// <summary>
    /// Loads the report and runs its script through the supplied delegate. It then finds the
    /// template by the report's ArchiveGuid and asks the template service to render it with the
    /// script output and the requested format. The resulting stream is handed back to the caller.
    /// </summary>
    private async Task<(int, Result<(Stream, string reportFileName)>)> GenerateServerReportInternal(
        int id,
        ServerReportExportFormats? exportFormat,
        Func<Guid, Task<(int, Result<string>)>> runScriptFunc)
    {
        var getServerReportResult = _reportRepository.GetServerReportById(id);
        if (getServerReportResult.IsFailure)
            return (404, Result.Failure<(Stream, string)>(getServerReportResult.Error));

        var serverReport = getServerReportResult.Value;
        // ScriptGuid is nullable on the report, and Value throws InvalidOperationException when it
        // is null. The delegate's own status code is kept, so a missing script stays 404 and a
        // failed run stays 400.
        var (runScriptStatusCode, runScriptResult) = await runScriptFunc.Invoke(serverReport.ScriptGuid!.Value);
        if (runScriptResult.IsFailure)
            return (runScriptStatusCode, Result.Failure<(Stream, string)>(runScriptResult.Error));

        var getReportTemplateResult = _grsFacade.GetServerTemplateByArchiveGuid(serverReport.ArchiveGuid!.Value).Item2;
        if (getReportTemplateResult.IsFailure)
            return (404, Result.Failure<(Stream, string)>(getReportTemplateResult.Error));

        var reportTemplate = getReportTemplateResult.Value;
        // exportFormat may be null and is forwarded as is. This path does not check it against the
        // template type, whereas GenerateAsyncServerReport does.
        var generateServerReportDto = new GenerateInternalServerReportDto
        {
            RunScriptData = runScriptResult.Value,
            ExportFormat = exportFormat
        };

        var generateServerReportResult = (await _grsFacade.GenerateInternalServerReport(reportTemplate.Id,
            generateServerReportDto)).Item2;
        if (generateServerReportResult.IsFailure)
            return (400, Result.Failure<(Stream, string)>(generateServerReportResult.Error));

        var (reportStream, reportFilePath) = generateServerReportResult.Value;
        // The download name is the report name plus the generated file's extension. For example,
        // Name "Monthly" and path "/tmp/abc123.pdf" give "Monthly.pdf", and a path with no
        // extension gives just "Monthly".
        var fileExtension = Path.GetExtension(reportFilePath);
        var reportFileName = serverReport.Name + fileExtension;

        return (200, Result.Success<(Stream, string)>((reportStream, reportFileName)));
    }

    /// <summary>
    /// Starts a report run that finishes later and returns the saved AsyncTaskServerReport Id
    /// straight away.
    /// </summary>
    public async Task<(int, Result<long>)> GenerateAsyncServerReport(int id, GenerateAsyncServerReportDto item)
    {
        var getServerReportResult = _reportRepository.GetServerReportById(id);
        if (getServerReportResult.IsFailure)
            return (404, Result.Failure<long>(getServerReportResult.Error));

        var serverReport = getServerReportResult.Value;

        var getReportTemplateResult = _grsFacade.GetServerTemplateByArchiveGuid(serverReport.ArchiveGuid!.Value).Item2;
        if (getReportTemplateResult.IsFailure)
            return (404, Result.Failure<long>(getReportTemplateResult.Error));

        // The template type and the requested format are checked before any script lookup or task
        // save. An unsupported type or format therefore fails with 422 and writes nothing.
        var getTypeResult = ServerTemplateType.FromExtension(getReportTemplateResult.Value.Type);
        if (getTypeResult.IsFailure)
            return (422, Result.Failure<long>(getTypeResult.Error));
        
        var getFormatResult = getTypeResult.Value.GetExportFormat(item.ExportFormat);
        if (getFormatResult.IsFailure)
            return (422, Result.Failure<long>(getFormatResult.Error));

        var exportFormat = getFormatResult.Value;
        
        var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(serverReport.ScriptGuid!.Value)).Item2;
        if (getScriptResult.HasError)
            return (404, Result.Failure<long>(getScriptResult.Error));

        var script = getScriptResult.Result;
        // The task is saved once before the script starts and again after MarkAsPendingGSSResult.
        // If RunScriptAsync fails with 400, the first saved task stays in the repository without a
        // batch GUID.
        var serverReportAsyncTask = new AsyncTaskServerReport(item.DisplayName, serverReport, exportFormat);
        _asyncTaskRepository.Save(serverReportAsyncTask);

        // The batch is named after DisplayName and has no idle lifetime. The current database
        // name, as text, is sent together with CallbackServerAddress for the batch callback.
        var runScriptAsyncDto = new RunScriptAsyncDto
        {
            CreateBatchData = new CreateBatchDto
            {
                Name = item.DisplayName,
                IdleLifetime = null
            },
            CallbackServerAddress = item.CallbackServerAddress,
            CallbackDatabaseName = _mainSystemConnection.CurrentBase.ToString(),
            RunScriptData = item.RunScriptData
        };

        // Calls the unversioned RunScriptAsync; its result is the batch GUID that
        // MarkAsPendingGSSResult records on the task.
        var runScriptResult = (await _gssFacade.RunScriptAsync(script.Id, runScriptAsyncDto)).Item2;
        if (runScriptResult.HasError)
            return (400, Result.Failure<long>(runScriptResult.Error));
        
        var batchGuid = runScriptResult.Result;
        serverReportAsyncTask.MarkAsPendingGSSResult(batchGuid);
        _asyncTaskRepository.Save(serverReportAsyncTask);

        return (200, Result.Success<long>(serverReportAsyncTask.Id));
    }

    /// <summary>
    /// Runs the report's script once, without any template, and returns its raw text output. The
    /// run request is built from the caller's fields and the current connection rather than taken
    /// from the caller.
    /// </summary>
    public async Task<(int, Result<string>)> PreviewServerReportUnsafe(int id, PreviewServerReportUnsafeDto item)
    {
        var getServerReportResult = _reportRepository.GetServerReportById(id);
        if (getServerReportResult.IsFailure)
            return (404, Result.Failure<string>(getServerReportResult.Error));

        var serverReport = getServerReportResult.Value;


        var getScriptResult = (await _gssFacade.GetScriptByFolderGuidAsync_V4(serverReport.ScriptGuid!.Value)).Item2;
        if (getScriptResult.HasError)
            return (404, Result.Failure<string>(getScriptResult.Error));

        // Object ids, report parameters, ConfRule and custom data are packed into a UserData and
        // sent as the string its ToString produces.
        var userData = new UserData
        {
            ObjectIds = item.ObjectIds,
            ReportParameters = item.ReportParameters,
            ConfRule = item.ConfRule,
            CustomData = item.CustomData
        };

        // No database name, login or password is sent; the current session GUID is sent instead.
        // Guid.Parse throws FormatException if CurrentSession is not GUID text.
        var runScriptDto = new RunScriptDto
        {
            ServerAddress = _mainSystemConnection.CurrentServerAddress,
            SessionGuid = Guid.Parse(_mainSystemConnection.CurrentSession),
            DatabaseName = null,
            UserLogin = null,
            UserPassword = null,
            UserData = userData.ToString(),
            RunScriptTimeOut = item.RunScriptTimeOut,
            IsExclusiveRun = item.IsExclusiveRun
        };

        var result = (await _gssFacade.RunScriptAsync_V4(getScriptResult.Result.Id, runScriptDto)).Item2;
        if (result.HasError)
            return (400, Result.Failure<string>(result.Error));

        return (200, Result.Success(result.Result));
    }
    
    /// <summary>
    /// Builds the same connection-based RunScriptDto as PreviewServerReportUnsafe from PreviewData
    /// and passes it to the V4 GenerateServerReport. Status codes and file naming therefore follow
    /// that path.
    /// </summary>
    public async Task<(int, Result<(Stream, string)>)> GenerateServerReportUnsafe(int id, GenerateServerReportUnsafeDto item)
    {
        var userData = new UserData
        {
            ObjectIds = item.PreviewData.ObjectIds,
            ReportParameters = item.PreviewData.ReportParameters,
            ConfRule = item.PreviewData.ConfRule,
            CustomData = item.PreviewData.CustomData
        };

        var generateServerReportDto = new GenerateServerReportDto
        {
            RunScriptData = new RunScriptDto
            {
                ServerAddress = _mainSystemConnection.CurrentServerAddress,
                SessionGuid = Guid.Parse(_mainSystemConnection.CurrentSession),
                DatabaseName = null,
                UserLogin = null,
                UserPassword = null,
                UserData = userData.ToString(),
                RunScriptTimeOut = item.PreviewData.RunScriptTimeOut,
                IsExclusiveRun = item.PreviewData.IsExclusiveRun
            },
            ExportFormat = item.ExportFormat
        };

        return await GenerateServerReport(id, generateServerReportDto);
    }

    /// <summary>
    /// Builds the same connection-based request as the other Unsafe methods and passes it to
    /// GenerateAsyncServerReport. The callback address is the current server address rather than a
    /// value from the caller.
    /// </summary>
    public async Task<(int, Result<long>)> GenerateAsyncServerReportUnsafe(int id, GenerateAsyncServerReportUnsafeDto item)
    {
        var userData = new UserData
        {
            ObjectIds = item.PreviewData.ObjectIds,
            ReportParameters = item.PreviewData.ReportParameters,
            ConfRule = item.PreviewData.ConfRule,
            CustomData = item.PreviewData.CustomData
        };

        var generateServerReportDto = new GenerateAsyncServerReportDto
        {
            RunScriptData = new RunScriptDto
            {
                ServerAddress = _mainSystemConnection.CurrentServerAddress,
                SessionGuid = Guid.Parse(_mainSystemConnection.CurrentSession),
                DatabaseName = null,
                UserLogin = null,
                UserPassword = null,
                UserData = userData.ToString(),
                RunScriptTimeOut = item.PreviewData.RunScriptTimeOut,
                IsExclusiveRun = item.PreviewData.IsExclusiveRun
            },
            DisplayName = item.DisplayName,
            CallbackServerAddress = _mainSystemConnection.CurrentServerAddress,
            ExportFormat = item.ExportFormat
        };

        return await GenerateAsyncServerReport(id, generateServerReportDto);
    }
}
