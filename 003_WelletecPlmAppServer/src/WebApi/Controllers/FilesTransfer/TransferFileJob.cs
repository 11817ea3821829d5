/*
 * Runs a file transfer as a background task and validates its input. TransferFilesArguments.Create
 * checks the ids, destination server, database and credentials, and it normalizes the destination
 * address. The resulting arguments go to TransferFileJob.Run together with a delegate that
 * performs the transfer. The job then exposes a text status through GetStatus, records when the
 * task finished, and can be cancelled through the token passed to the delegate.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FilesTransfer
{
    public class TransferFileJob : IDisposable
    {
        /// <summary>
        /// Null until Run is called, and replaced on each call to Run.
        /// </summary>
        private Task<string?>? _job;
        /// <summary>
        /// There is one token source per job, so after Cancel any later Run hands the delegate a
        /// token that is already cancelled.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        public DateTime? CompletionDate { get; private set; }

        public string GetStatus()
        {
            if (_job is { IsCompletedSuccessfully: true })
            {
                // A successful task with a null result still reports the generic error text.
                return _job?.Result ?? "ошибка в процессе выполнения задания";
            }
            if (_job is { IsFaulted: true })
            {
                return _job?.Exception?.Message ?? "ошибка в процессе выполнения задания";
            }
            if (_job is { IsCanceled: true })
            {
                // A cancelled task has no Exception, so this branch returns the generic error
                // text.
                return _job?.Exception?.Message ?? "ошибка в процессе выполнения задания";
            }
            if (_job == null)
            {
                return "пустое задание";
            }
            else
            {
                return "в процессе";
            }
        }

        public void Run(Func<TransferFilesArguments, CancellationToken, Task<string?>> job, TransferFilesArguments arguments)
        {
            if (job == null)
                throw new ArgumentNullException(nameof(job));
            if (arguments == null)
                throw new ArgumentNullException(nameof(arguments));
            try
            {
                // The delegate runs synchronously up to its first await. The continuation stamps
                // CompletionDate whether the task succeeds, fails or is cancelled.
                _job = job(arguments, _cts.Token);
                _job.ContinueWith(_ =>
                {
                    CompletionDate = DateTime.UtcNow;
                    return CompletionDate;
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // A synchronous throw becomes a successfully completed task that carries the
                // exception message, so GetStatus reports it as the result rather than as a
                // failure.
                _job = Task.FromResult<string?>(ex.Message);
                CompletionDate = DateTime.UtcNow;
            }
        }

        public void Cancel()
        {
            // Cancellation is requested at most once, and it takes effect only where the delegate
            // observes the token.
            if (!_cts.IsCancellationRequested)
                _cts.Cancel();
        }

        public void Dispose()
        {
            _cts?.Dispose();
        }
    }

    public class TransferFilesArguments
    {
        public int SourceVersionId { get; }
        public int DestinationVersionId { get; }
        public Uri DestinationAddress { get; }
        public string DestinationDatabase { get; }
        /// <summary>
        /// This is the only settable property, so the session id can still be changed after Create.
        /// </summary>
        public string? DestinationWebLoodsmanSession { get; set; }
        public string? DestinationLogin { get; }
        public string? DestinationPassword { get; }
        public string? SourceObjectState { get; }
        public string? DestinationObjectState { get; }

        /// <summary>
        /// The constructor is private, so instances come only from Create and pass its checks.
        /// </summary>
        TransferFilesArguments(
            int sourceVersionId,
            int destinationVersionId,
            Uri destinationAddress,
            string destinationDatabase,
            string? destinationWebLoodsmanSessionId,
            string? destinationLogin,
            string? destinationPassword,
            string sourceObjectState,
            string destinationObjectState)
        {
            SourceVersionId = sourceVersionId;
            DestinationVersionId = destinationVersionId;
            DestinationAddress = destinationAddress;
            DestinationDatabase = destinationDatabase;
            DestinationWebLoodsmanSession = destinationWebLoodsmanSessionId;
            DestinationLogin = destinationLogin;
            DestinationPassword = destinationPassword;
            SourceObjectState = sourceObjectState;
            DestinationObjectState = destinationObjectState;
        }

        public static Result<TransferFilesArguments> Create(
            int sourceVersionId,
            int destinationVersionId,
            string destinationAddress,
            string destinationDatabase,
            string? destinationWebLoodsmanSessionId,
            string? destinationLogin,
            string? destinationPassword,
            string? sourceObjectSate,
            string? destinationObjectSate)
        {
            if (sourceVersionId <= 0)
            {
                return Result.Failure<TransferFilesArguments>("Идентификатор оригинального объекта не может быть меньше или равен 0");
            }
            if (destinationVersionId <= 0)
            {
                return Result.Failure<TransferFilesArguments>("Идентификатор целевого объекта не может быть меньше или равен 0");
            }
            if (string.IsNullOrWhiteSpace(destinationAddress))
            {
                return Result.Failure<TransferFilesArguments>("Адрес целевого сервера не может быть пустым");
            }
            if (string.IsNullOrWhiteSpace(destinationDatabase))
            {
                return Result.Failure<TransferFilesArguments>("Имя целевой БД не может быть пустое");
            }
            // Either login and password together or a session id is enough. A login without a
            // password and without a session id fails.
            if (string.IsNullOrWhiteSpace(destinationLogin) || string.IsNullOrWhiteSpace(destinationPassword))
            {
                if (string.IsNullOrWhiteSpace(destinationWebLoodsmanSessionId))
                {
                    return Result.Failure<TransferFilesArguments>("Данные для авторизации на целевом сервере не могут быть пустыми. Требуются логин и пароль или id сессии");
                }
            }
            Uri? destination;
            if (string.IsNullOrWhiteSpace(destinationWebLoodsmanSessionId) == false)
            {
                // The session id must parse as a GUID, but it is stored as the original string.
                if (Guid.TryParse(destinationWebLoodsmanSessionId, out Guid sessionId) == false)
                {
                    return Result.Failure<TransferFilesArguments>("Id сессии имеет неверный формат");
                }
            }
            // The address is checked before the Uri constructor below runs, so that constructor
            // does not throw on bad input.
            if (!ValidateDestinationAddress(destinationAddress))
            {
                return Result.Failure<TransferFilesArguments>("Адрес целевого сервера имеет некорректный формат");
            }
            // Blank object states fall back to fixed default state names.
            if (string.IsNullOrWhiteSpace(sourceObjectSate)) { sourceObjectSate = "Выгружен"; }
            if (string.IsNullOrWhiteSpace(destinationObjectSate)) { destinationObjectSate = "Загружен"; }
            var destinationUri = new Uri(destinationAddress);
            // Path, query and fragment are dropped and the port is always written out. An http
            // address without a port becomes the scheme, the host and :80, followed by a trailing
            // slash.
            destination = new Uri($"{destinationUri.Scheme}://{destinationUri.Host}:{destinationUri.Port}/");

            return Result.Success(new TransferFilesArguments(sourceVersionId, destinationVersionId, destination, destinationDatabase, destinationWebLoodsmanSessionId, destinationLogin, destinationPassword, sourceObjectSate, destinationObjectSate));
        }

        static bool ValidateDestinationAddress(string destinationAddress)
        {
            // Accepts only absolute addresses with the http or https scheme.
            return Uri.TryCreate(destinationAddress, UriKind.Absolute, out var uri) && uri != null && (uri?.Scheme == Uri.UriSchemeHttp || uri?.Scheme == Uri.UriSchemeHttps);
        }
    }
}
