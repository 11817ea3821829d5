using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Utilities;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;

/// <summary>
/// Every public call returns the HTTP status together with an envelope. When the service is
/// unreachable or times out, the call returns a 503 envelope instead of throwing. Other exception
/// types, and failures while reading a body, still reach the caller.
/// </summary>
public sealed class GSSClient
{
    private const string V1 = "v1";
    private const string V2 = "v2";
    private const string SCRIPT_ENCODINGS = "script-encodings";
    private const string SCRIPT_TYPES = "script-types";
    private const string SCRIPTS = "scripts";
    private const string SCRIPT_FOLDERS = "script-folders";
    private const string SCRIPT_BATCHES = "batches";
    private const string HEALTH_CHECK = "health-check";
    private const string SCRIPT_INTERACTIONS = "interactions";

    private readonly HttpClient _client;

    /// <summary>
    /// The client is used as given and never disposed here. Its BaseAddress and Timeout are also
    /// read to build the error messages.
    /// </summary>
    public GSSClient(HttpClient client)
    {
        _client = client;
    }

    #region Script encodings

    /// <summary>
    /// Получения всех <see cref="ScriptEncodingFullDto">кодировок скриптов</see>.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<ScriptEncodingFullDto>>)> GetScriptEncodingsAsync_V1() =>
        await ExecuteCollectionAsync<ScriptEncodingFullDto>(async () => await _client.GetAsync($"{V1}/{SCRIPT_ENCODINGS}"));

    #endregion

    #region Script types

    /// <summary>
    /// Регистрация типа скриптов.
    /// </summary>
    public async Task<(int, Envelope<int>)> RegisterScriptTypeAsync_V1(RegisterScriptTypeDto dto) =>
        await ExecuteSingleElementAsync<int>(async () => await _client.PostAsJsonAsync($"{V1}/{SCRIPT_TYPES}", dto));

    /// <inheritdoc cref="RegisterScriptTypeAsync_V1" />
    public async Task<(int, Envelope<int>)> RegisterScriptTypeAsync_V2(RegisterScriptTypeDto_V5 dto) =>
        await ExecuteSingleElementAsync<int>(async () => await _client.PostAsJsonAsync($"{V2}/{SCRIPT_TYPES}", dto));

    /// <summary>
    /// Обновляет тип скриптов с заданным идентификатором в соответствии с переданными параметрами.
    /// </summary>
    public async Task<(int, Envelope)> UpdateScriptTypeAsync_V1(int id, UpdateScriptTypeDto dto) =>
        await ExecuteAsync(async () => await _client.PutAsJsonAsync($"{V1}/{SCRIPT_TYPES}/{id}", dto));

    /// <inheritdoc cref="UpdateScriptTypeAsync_V1" />
    public async Task<(int, Envelope)> UpdateScriptTypeAsync_V2(int id, UpdateScriptTypeDto_V5 dto) =>
        await ExecuteAsync(async () => await _client.PutAsJsonAsync($"{V2}/{SCRIPT_TYPES}/{id}", dto));

    /// <summary>
    /// Удаляет тип скриптов с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope)> DeleteScriptTypeAsync_V1(int id) =>
        await ExecuteAsync(async () => await _client.DeleteAsync($"{V1}/{SCRIPT_TYPES}/{id}"));

    /// <summary>
    /// Получения всех <see cref="ScriptTypeEntity">типов скриптов</see>.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<ScriptTypeDto>>)> GetScriptTypesAsync_V1() =>
        await ExecuteCollectionAsync<ScriptTypeDto>(async () => await _client.GetAsync($"{V1}/{SCRIPT_TYPES}"));

    /// <inheritdoc cref="GetScriptTypesAsync_V1" />
    public async Task<(int, Envelope<IReadOnlyList<ScriptTypeDto_V5>>)> GetScriptTypesAsync_V2(ScriptWorkAreas? workArea = null)
    {
        string? workAreaStr = null;
        if (workArea is not null)
        { 
            // The enum goes out as its integer value, not its name: a member with value 2 sends
            // workArea=2. A null workArea is passed on to the builder as a null value.
            workAreaStr = ((int)workArea).ToString();
        }

        string requestUri = HttpPathAndQueryUriBuilder.CreateRequestUri($"{V2}/{SCRIPT_TYPES}", ("workArea", workAreaStr));
        return await ExecuteCollectionAsync<ScriptTypeDto_V5>(async () => await _client.GetAsync(requestUri));
    }
        

    /// <summary>
    /// Получения <see cref="ScriptTypeEntity">типа скриптов</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<ScriptTypeDto>)> GetScriptTypeByIdAsync_V1(int id) =>
        await ExecuteSingleElementAsync<ScriptTypeDto>(async () => await _client.GetAsync($"{V1}/{SCRIPT_TYPES}/{id}"));

    /// <inheritdoc cref="GetScriptTypeByIdAsync_V1" />
    public async Task<(int, Envelope<ScriptTypeDto_V5>)> GetScriptTypeByIdAsync_V2(int id) =>
        await ExecuteSingleElementAsync<ScriptTypeDto_V5>(async () => await _client.GetAsync($"{V2}/{SCRIPT_TYPES}/{id}"));

    #endregion

    #region Scripts

    /// <summary>
    /// Регистрация скрипта.
    /// </summary>
    public async Task<(int, Envelope<int>)> RegisterScriptAsync_V1(RegisterScriptDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        // The form is built before the request delegate, so an exception from the factory reaches
        // the caller directly instead of being turned into a 503 envelope.
        return await ExecuteSingleElementAsync<int>(async () => await _client.PostAsync($"{V1}/{SCRIPTS}", form));
    }

    /// <inheritdoc cref="RegisterScriptAsync_V1" />
    public async Task<(int, Envelope<int>)> RegisterScriptAsync_V2(RegisterScriptDto_V5 dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteSingleElementAsync<int>(async () => await _client.PostAsync($"{V2}/{SCRIPTS}", form));
    }

    /// <summary>
    /// Замена файла скрипта в <see cref="ScriptEntity">скрипте</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<Guid>)> ReplaceScriptAsync_V1(int id, ReplaceScriptDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteSingleElementAsync<Guid>(async () => await _client.PutAsync($"{V1}/{SCRIPTS}/{id}", form));
    }

    /// <inheritdoc cref="ReplaceScriptAsync_V1" />
    public async Task<(int, Envelope<Guid>)> ReplaceScriptAsync_V2(int id, ReplaceScriptDto_V5 dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteSingleElementAsync<Guid>(async () => await _client.PutAsync($"{V2}/{SCRIPTS}/{id}", form));
    }

    /// <summary>
    /// Обновление данных <see cref="ScriptEntity">скрипта</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope)> UpdateScriptAsync_V1(int id, UpdateScriptDto dto) =>
        await ExecuteAsync(async () => await _client.PatchAsJsonAsync($"{V1}/{SCRIPTS}/{id}", dto));

    /// <inheritdoc cref="UpdateScriptAsync_V1" />
    public async Task<(int, Envelope)> UpdateScriptAsync_V2(int id, UpdateScriptDto_V5 dto) =>
        await ExecuteAsync(async () => await _client.PatchAsJsonAsync($"{V2}/{SCRIPTS}/{id}", dto));

    /// <summary>
    /// Метод для обновления пути к главному файлу скрипта.
    /// </summary>
    public async Task<(int, Envelope)> UpdateMainFilePathAsync_V1(int id, UpdateScriptMainFilePathDto dto) =>
        await ExecuteAsync(async () => await _client.PatchAsJsonAsync($"{V1}/{SCRIPTS}/{id}/main-file-path", dto));

    /// <summary>
    /// Удаление <see cref="ScriptEntity">скрипта</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope)> DeleteScriptAsync_V1(int id) =>
        await ExecuteAsync(async () => await _client.DeleteAsync($"{V1}/{SCRIPTS}/{id}"));

    /// <inheritdoc cref="DeleteScriptAsync_V1" />
    public async Task<(int, Envelope)> DeleteScriptAsync_V2(int id) =>
        await ExecuteAsync(async () => await _client.DeleteAsync($"{V2}/{SCRIPTS}/{id}"));

    /// <summary>
    /// Получения всех <see cref="ScriptEntity">скриптов</see>.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<ScriptDto>>)> GetScriptsAsync_V1() =>
        await ExecuteCollectionAsync<ScriptDto>(async () => await _client.GetAsync($"{V1}/{SCRIPTS}"));

    /// <inheritdoc cref="GetScriptsAsync_V1" />
    public async Task<(int, Envelope<IReadOnlyList<ScriptDto_V5>>)> GetScriptsAsync_V2(ScriptWorkAreas? workArea = null)
    {
        string? workAreaStr = null;
        if (workArea is not null)
        {
            workAreaStr = ((int)workArea).ToString();
        }

        string requestUri = HttpPathAndQueryUriBuilder.CreateRequestUri($"{V2}/{SCRIPTS}", ("workArea", workAreaStr));
        return await ExecuteCollectionAsync<ScriptDto_V5>(async () => await _client.GetAsync(requestUri));
    }

    /// <summary>
    /// Получения <see cref="ScriptEntity">скрипта</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<ScriptDto>)> GetScriptByIdAsync_V1(int id) =>
        await ExecuteSingleElementAsync<ScriptDto>(async () => await _client.GetAsync($"{V1}/{SCRIPTS}/{id}"));

    /// <inheritdoc cref="GetScriptByIdAsync_V1" />
    public async Task<(int, Envelope<ScriptDto_V5>)> GetScriptByIdAsync_V2(int id) =>
        await ExecuteSingleElementAsync<ScriptDto_V5>(async () => await _client.GetAsync($"{V2}/{SCRIPTS}/{id}"));

    /// <summary>
    /// Получения <see cref="ScriptEntity">скрипта</see> с заданным идентификатором папки в архиве скриптов.
    /// </summary>
    public async Task<(int, Envelope<ScriptDto>)> GetScriptByFolderGuidAsync_V1(Guid folderGuid) =>
        await ExecuteSingleElementAsync<ScriptDto>(async () => await _client.GetAsync($"{V1}/{SCRIPTS}/{folderGuid}"));

    /// <inheritdoc cref="GetScriptByFolderGuidAsync_V1" />
    public async Task<(int, Envelope<ScriptDto_V5>)> GetScriptByFolderGuidAsync_V2(Guid folderGuid) =>
        await ExecuteSingleElementAsync<ScriptDto_V5>(async () => await _client.GetAsync($"{V2}/{SCRIPTS}/{folderGuid}"));

    /// <summary>
    /// Получения <see cref="ScriptEntity">скрипта</see> с заданным идентификатором определения рабочего процесса.
    /// </summary>
    public async Task<(int, Envelope<ScriptDto_V5>)> GetByWorkflowDefinitionId_V2(string workflowDefinitionId) =>
        await ExecuteSingleElementAsync<ScriptDto_V5>(async () => await _client.GetAsync($"{V2}/{SCRIPTS}/by-workflow-definition/{workflowDefinitionId}"));

    /// <summary>
    /// Получение архива скрипта для скачивания по его <see cref="ScriptEntity">идентификатору</see>.
    /// </summary>
    public async Task<(int, Envelope<(Stream stream, string fileName)>)> DownloadScriptArchiveAsync_V1(int id)
    {
        // ResponseHeadersRead lets the call return as soon as the headers arrive, so the archive
        // is read from the network through the returned stream rather than buffered whole in
        // memory. The folder downloads below use the default option and buffer the full body
        // before returning. The caller owns the returned stream and has to dispose it.
        return await ExecuteStreamAsync(async () => await _client.GetAsync($"{V1}/{SCRIPTS}/{id}/download", HttpCompletionOption.ResponseHeadersRead));
    }

    /// <summary>
    /// Запуск <see cref="ScriptEntity">скрипта</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope)> RunScriptAsync_V1(int id, RunScriptDto dto) =>
        await ExecuteAsync(async () => await _client.PostAsJsonAsync($"{V1}/{SCRIPTS}/{id}/run", dto));

    /// <inheritdoc cref="RunScriptAsync_V1" />
    public async Task<(int, Envelope)> RunScriptAsync_V2(int id, RunScriptDto dto) =>
        await ExecuteAsync(async () => await _client.PostAsJsonAsync($"{V2}/{SCRIPTS}/{id}/run", dto));

    /// <summary>
    /// Асинхронный запуск <see cref="ScriptEntity">скрипта</see> с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<Guid>)> RunScriptAsync_V1(int id, RunScriptAsyncDto dto) =>
        await ExecuteSingleElementAsync<Guid>(async () => await _client.PostAsJsonAsync($"{V1}/{SCRIPTS}/{id}/run-async", dto));

    /// <summary>
    /// Асинхронный запуск <see cref="RunInteractiveScriptDto">интерактивного скрипта</see> в пакетном режиме с возможностью прерывания операции и передачи данных пользователя.
    /// </summary>
    public async Task<(int, Envelope<Guid>)> RunScriptInteractiveAsync_V2(int id, RunInteractiveScriptDto dto) =>
        await ExecuteSingleElementAsync<Guid>(async () => await _client.PostAsJsonAsync($"{V2}/{SCRIPTS}/{id}/run-interactive", dto));

    /// <summary>
    /// Получить запросы на взаимодействие по <see cref="Guid">пакету</see>.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<InteractiveScriptRequestDto>>)> GetBatchInteractionRequestsAsync_V2(
        Guid batchGuid, string userLogin, string callbackDatabaseName, string callbackServerAddress)
    {
        // The user login and callback data travel in the query string. The batch guid in the path
        // is written in the default Guid format: 36 lowercase hex characters with hyphens.
        string requestUri = HttpPathAndQueryUriBuilder.CreateRequestUri($"{V2}/{SCRIPT_INTERACTIONS}/by-batches/{batchGuid}/interaction-requests",
            ("userLogin", userLogin), ("callbackDatabaseName", callbackDatabaseName), ("callbackServerAddress", callbackServerAddress));

        return await ExecuteCollectionAsync<InteractiveScriptRequestDto>(async () => await _client.GetAsync(requestUri));
    }

    /// <summary>
    /// Получить информацию для установления интерактивной коммуникации со скриптом связанные с пользователем.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>)> GetActiveInteractionsAsync_V2(
        string userLogin, string callbackDatabaseName, string callbackServerAddress)
    {
        string requestUri = HttpPathAndQueryUriBuilder.CreateRequestUri($"{V2}/{SCRIPT_INTERACTIONS}/active",
            ("userLogin", userLogin), ("callbackDatabaseName", callbackDatabaseName), ("callbackServerAddress", callbackServerAddress));

        return await ExecuteCollectionAsync<ActiveInteractiveScriptRunDto>(async () => await _client.GetAsync(requestUri));
    }

    /// <summary>
    /// Ответ на интерактивный запрос.
    /// </summary>
    public async Task<(int, Envelope)> AnswerInteractionAsync_V2(Guid batchGuid, Guid interactionGuid, InteractiveScriptAnswerDto dto) =>
        await ExecuteAsync(async () =>
            await _client.PostAsJsonAsync($"{V2}/{SCRIPT_INTERACTIONS}/by-batches/{batchGuid}/interaction-requests/{interactionGuid}", dto));

    /// <summary>
    /// Запуск скрипта без сохранения в базу данных в виде временного файла на диске.
    /// </summary>
    public async Task<(int, Envelope)> RunScriptOnTheFlyAsync_V1(RunScriptOnTheFlyDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteAsync(async () => await _client.PostAsync($"{V1}/{SCRIPTS}/run-on-the-fly", form));
    }

    #endregion

    #region Script folders

    /// <summary>
    /// Получения структуры папки (подпапок и файлов) для папки с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<ArchiveFolderDto>)> GetScriptFolderStructureAsync_V1(Guid folderGuid) =>
        await ExecuteSingleElementAsync<ArchiveFolderDto>(async () => await _client.GetAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}"));

    /// <summary>
    /// Скачать файл папки с заданным идентификатором и путём.
    /// </summary>
    public async Task<(int, Envelope<(Stream stream, string fileName)>)> DownloadScriptFolderFileAsync_V1(Guid folderGuid, string path)
    {
        // The path is inserted as is, so its slashes become further URL segments. For example,
        // "src/lib/a.py" requests ".../files/src/lib/a.py".
        return await ExecuteStreamAsync(async () => await _client.GetAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/files/{path}"));
    }

    /// <summary>
    /// Скачать папку с заданным идентификатором и путем.
    /// </summary>
    public async Task<(int, Envelope<(Stream stream, string fileName)>)> DownloadScriptFolderDirectoryAsync_V1(Guid folderGuid, string path)
    {
        return await ExecuteStreamAsync(async () => await _client.GetAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/directories/{path}"));
    }

    /// <summary>
    /// Создание папки с заданным идентификатором и путём.
    /// </summary>
    public async Task<(int, Envelope)> CreateArchiveDirectoryAsync_V1(Guid folderGuid, CreateArchiveDirectoryDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteAsync(async () => await _client.PostAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/directory", form));
    }

    /// <summary>
    /// Создание файла с заданным идентификатором папки и путём к файлу.
    /// </summary>
    public async Task<(int, Envelope)> CreateArchiveFileAsync_V1(Guid folderGuid, CreateArchiveFileDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteAsync(async () => await _client.PostAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/file", form));
    }

    /// <summary>
    /// Обновление папки с заданным идентификатором папки и путем.
    /// </summary>
    public async Task<(int, Envelope)> UpdateArchiveDirectoryAsync_V1(Guid folderGuid, string path, UpdateArchiveDirectoryDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteAsync(async () => await _client.PutAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/directories/{path}", form));
    }

    /// <summary>
    /// Обновление файла с заданным идентификатором папки и путем.
    /// </summary>
    public async Task<(int, Envelope)> UpdateArchiveFileAsync_V1(Guid folderGuid, string path, UpdateArchiveFileDto dto)
    {
        var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
        return await ExecuteAsync(async () => await _client.PutAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/files/{path}", form));
    }

    /// <summary>
    /// Удаление папки с заданным идентификатором папки и путём.
    /// </summary>
    public async Task<(int, Envelope)> DeleteArchiveDirectoryAsync_V1(Guid folderGuid, string path) =>
        await ExecuteAsync(async () => await _client.DeleteAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/directories/{path}"));

    /// <summary>
    /// Удаление файла с заданным идентификатором папки и путём к файлу.
    /// </summary>
    public async Task<(int, Envelope)> DeleteArchiveFileAsync_V1(Guid folderGuid, string path) =>
        await ExecuteAsync(async () => await _client.DeleteAsync($"{V1}/{SCRIPT_FOLDERS}/{folderGuid}/files/{path}"));

    #endregion

    #region Batches

    /// <summary>
    /// Попытка прервать выполняющийся пакет со скриптами.
    /// </summary>
    public async Task<(int, Envelope<BatchStatusDto>)> AbortScriptBatch_V1(Guid batchGuid) =>
        await ExecuteSingleElementAsync<BatchStatusDto>(async () => await _client.PostAsync($"{V1}/{SCRIPT_BATCHES}/{batchGuid}/abort", null));

    /// <summary>
    /// Получение информации о статусе скрипта или пакета скриптов с заданным идентификатором.
    /// </summary>
    public async Task<(int, Envelope<BatchStatusDto>)> GetScriptBatchStatus_V1(Guid batchGuid) =>
        await ExecuteSingleElementAsync<BatchStatusDto>(async () => await _client.GetAsync($"{V1}/{SCRIPT_BATCHES}/{batchGuid}"));

    #endregion

    #region Healthchecks

    /// <summary>
    /// Проверяет работоспособность глобального сервиса скриптов.
    /// </summary>
    public async Task<(int, Envelope<GSSHealthCheckDto>)> HealthCheck_V1() =>
        await ExecuteSingleElementAsync<GSSHealthCheckDto>(async () => await _client.GetAsync($"{V1}/{HEALTH_CHECK}"));

    #endregion

    #region Root dir files

    /// <summary>
    /// Получить коллекцию главных файлов <paramref name="id">скрипта</paramref>.
    /// </summary>
    public async Task<(int, Envelope<IReadOnlyList<ScriptMainFileDto>>)> GetScriptMainFiles_V1(int id) =>
        await ExecuteCollectionAsync<ScriptMainFileDto>(async () => await _client.GetAsync($"{V1}/{SCRIPTS}/{id}/main-files"));

    #endregion

    /// <summary>
    /// Выполнить указанный запрос как запрос, который не возвращает результат.
    /// </summary>
    /// <param name="request">Функция, возвращающая таск с <see cref="HttpResponseMessage">HTTP-ответом</see> сервера</param>
    /// <returns>Значение HTTP-статуса ответа сервера и экземляр класса <see cref="Envelope">Envelope</see></returns>
    private async Task<(int, Envelope)> ExecuteAsync(Func<Task<HttpResponseMessage>> request)
    {
        var (statusCode, content, envelope) = await DoHttpRequestAsync(request);

        // The server's error fields are copied into a fresh envelope so failures have the same
        // shape as successes, with Result left null.
        var result = envelope is not null
            ? new Envelope() { Result = null, ErrorCode = envelope.ErrorCode, FieldName = envelope.FieldName, ErrorMessage = envelope.ErrorMessage, TimeGeneratedUtc = envelope.TimeGeneratedUtc }
            : await content.ReadFromJsonAsync<Envelope>();

        return (statusCode, result);
    }

    /// <summary>
    /// Выполнить указанный запрос как запрос, который возвращает результат одного объекта.
    /// </summary>
    /// <param name="request">Функция, возвращающая таск с <see cref="HttpResponseMessage">HTTP-ответом</see> сервера</param>
    /// <returns>Значение HTTP-статуса ответа сервера и экземляр класса <see cref="Envelope{T}">Envelope с типом результата</see></returns>
    private async Task<(int, Envelope<T>)> ExecuteSingleElementAsync<T>(Func<Task<HttpResponseMessage>> request)
    {
        var (statusCode, content, envelope) = await DoHttpRequestAsync(request);

        // On failure Result is default(T), which for value types looks like a valid value: 0 for
        // the int ids and Guid.Empty for the Guid results. Check the status code or ErrorCode, not
        // Result.
        var result = envelope is not null
            ? new Envelope<T>() { Result = default, ErrorCode = envelope.ErrorCode, FieldName = envelope.FieldName, ErrorMessage = envelope.ErrorMessage, TimeGeneratedUtc = envelope.TimeGeneratedUtc }
            : await content.ReadFromJsonAsync<Envelope<T>>();

        // The null-forgiving operator only silences the compiler. A body that is literally JSON
        // null still yields a null envelope here.
        return (statusCode, result!);
    }

    /// <summary>
    /// Выполнить указанный запрос как запрос, который возвращает коллекцию элементов.
    /// </summary>
    /// <param name="request">Функция, возвращающая таск с <see cref="HttpResponseMessage">HTTP-ответом</see> сервера</param>
    /// <returns>Значение HTTP-статуса ответа сервера и экземляр класса <see cref="Envelope{T}">Envelope с типом результата</see></returns>
    private async Task<(int, Envelope<IReadOnlyList<T>>)> ExecuteCollectionAsync<T>(Func<Task<HttpResponseMessage>> request)
    {
        var (statusCode, content, envelope) = await DoHttpRequestAsync(request);

        var result = envelope is not null
            ? new Envelope<IReadOnlyList<T>>() { Result = null, ErrorCode = envelope.ErrorCode, FieldName = envelope.FieldName, ErrorMessage = envelope.ErrorMessage, TimeGeneratedUtc = envelope.TimeGeneratedUtc }
            : await content.ReadFromJsonAsync<Envelope<IReadOnlyList<T>>>();

        return (statusCode, result!);
    }

    /// <summary>
    /// Выполнить указанный запрос как запрос, который возвращает поток байтов.
    /// </summary>
    /// <param name="request">Функция, возвращающая таск с <see cref="HttpResponseMessage">HTTP-ответом</see> сервера</param>
    /// <returns>Значение HTTP-статуса ответа сервера и экземляр класса <see cref="Envelope{T}">Envelope с типом результата(stream, file name)</see></returns>
    private async Task<(int, Envelope<(Stream stream, string fileName)>)> ExecuteStreamAsync(Func<Task<HttpResponseMessage>> request)
    {
        var (statusCode, content, envelope) = await DoHttpRequestAsync(request);

        // On failure the tuple is default, so both the stream and the file name are null.
        var result = envelope is not null
            ? new Envelope<(Stream stream, string fileName)>() { Result = default, ErrorCode = envelope.ErrorCode, FieldName = envelope.FieldName, ErrorMessage = envelope.ErrorMessage, TimeGeneratedUtc = envelope.TimeGeneratedUtc }
            : new Envelope<(Stream stream, string fileName)>()
            {
                // Without a Content-Disposition file name the download is named "content.zip".
                // TimeGeneratedUtc is the local time of receipt, because no server envelope is
                // read on success.
                Result = (
                    await content.ReadAsStreamAsync(),
                    content.Headers.ContentDisposition?.FileName ?? "content.zip"),
                ErrorCode = null,
                FieldName = null,
                ErrorMessage = null,
                TimeGeneratedUtc = DateTime.UtcNow
            };

        return (statusCode, result!);
    }

    /// <summary>
    /// Выполнить запрос.
    /// </summary>
    /// <param name="request">Функция, возвращающая таск с <see cref="HttpResponseMessage">HTTP-ответом</see> сервера</param>
    /// <returns>Значение HTTP-статуса ответа сервера, экземпляры классов <see cref="HttpContent">содержимого ответа</see> и <see cref="Envelope">Envelope</see></returns>
    private async Task<(int, HttpContent?, Envelope?)> DoHttpRequestAsync(Func<Task<HttpResponseMessage>> request)
    {
        // Either the body or an error envelope comes back, never both. A non-success status or a
        // caught transport failure gives null content and a set envelope. A success gives the
        // unread content and a null envelope. The Execute helpers branch on the envelope alone.
        HttpResponseMessage response;
        try
        {
            // Only sending the request is guarded. Reading the body afterwards is not, so a body
            // that fails to read or parse throws to the caller.
            response = await request();
        }
        catch (TaskCanceledException)
        {
            var uri = new UriBuilder()
            {
                Scheme = _client.BaseAddress!.Scheme,
                Host = _client.BaseAddress!.Host,
                Port = _client.BaseAddress!.Port
            };

            // HttpClient reports its own Timeout running out as TaskCanceledException. No
            // cancellation token is passed anywhere in this class, so this catch is treated as a
            // timeout.
            var envelope = new Envelope { Result = null, ErrorCode = "global.script.service.timeout" };
            // With a Timeout of 100 seconds, the HttpClient default, the message ends with "(100
            // сек)".
            envelope.ErrorMessage = $"Превышено время ожидания ответа от глобального сервиса скриптов " +
                $"по адресу \"{uri.Uri}\". " +
                $"Сервис не успел обработать запрос за отведённое время ({_client.Timeout.TotalSeconds} сек).";
            envelope.FieldName = null;
            // The time is taken locally when the failure is caught, because the service sent
            // nothing back.
            envelope.TimeGeneratedUtc = DateTime.UtcNow;

            // A timeout and an unreachable service both map to 503. Only ErrorCode tells them
            // apart: "global.script.service.timeout" versus "global.script.service.unavailable".
            return (StatusCodes.Status503ServiceUnavailable, null, envelope);
        }
        catch (Exception ex) when (ex is HttpRequestException || ex is AggregateException)
        {
            var uri = new UriBuilder()
            {
                Scheme = _client.BaseAddress!.Scheme,
                Host = _client.BaseAddress!.Host,
                Port = _client.BaseAddress!.Port
            };

            // Connection failures arrive as HttpRequestException. Exception types not listed in
            // the filter are not caught and propagate.
            var envelope = new Envelope { Result = null, ErrorCode = "global.script.service.unavailable" };
            envelope.ErrorMessage = $"Невозможно соединиться с глобальным сервисом скриптов по адресу \"{uri.Uri}\"";
            envelope.FieldName = null;
            envelope.TimeGeneratedUtc = DateTime.UtcNow;

            return (StatusCodes.Status503ServiceUnavailable, null, envelope);
        } 

        // A failing status keeps the server's own code, for example 404 with the server's
        // envelope. The error body has to be a JSON envelope; an empty or non-JSON body makes this
        // read throw.
        if (!response.IsSuccessStatusCode)
        {
            var envelope = await response.Content.ReadFromJsonAsync<Envelope>();
            return ((int)response.StatusCode, null, envelope);
        }

        // The response is not disposed and its content is handed over unread, because
        // ExecuteStreamAsync keeps reading the body after this method returns.
        return ((int)response.StatusCode, response.Content, null);
    }
}
