using CSharpFunctionalExtensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic
{
    /// <summary>
    /// Асинхронная задача по выполнению фонового преобразования.
    /// </summary>
    public sealed class AsyncTaskBackgroundConversion : AsyncTask
    {
        /// <summary>
        /// Конструктор внутренней сущности, требуемой работ сторонних инструментов (например, EF).
        /// </summary>
        private AsyncTaskBackgroundConversion()
        {
        }


        /// <summary>
        /// Конструктор асинхронной задачи по выполнению фонового преобразования.
        /// </summary>
        /// <param name="displayInfo">Отображаемые данные о результате выполнения для клиентской стороны.</param>
        /// <exception cref="ArgumentNullException">В конструктор передано пустое значение обязательного аргумента.</exception>
        public AsyncTaskBackgroundConversion(string displayInfo)
        {
            // A null display info throws. An empty string is accepted.
            _displayInfo = displayInfo ?? throw new ArgumentNullException(nameof(displayInfo));

            _category = AsyncTaskCategory.BackgroundConversions;
            // Uses local time. At creation the modified time equals the start time, and the task
            // stays Pending with no external id until GSS accepts a batch.
            _startDateTime = DateTime.Now;
            _modifiedDateTime = _startDateTime;
            _state = AsyncTaskState.Pending;
        }

        /// <summary>
        /// Отметить текущую асинхронную задачу как ожидающую получения результата от внешнего сервиса GSS.
        /// </summary>
        /// <param name="scriptBatchGuid">Уникальный идентификатор пакета заданий, который был передан в GSS для выполнения.</param>
        /// <exception cref="InvalidOperationException">Технический идентификатор задачи в GSS не может быть пустым.</exception>
        public void MarkAsPendingGSSResult(Guid scriptBatchGuid)
        {
            // An empty Guid is rejected because callbacks and aborts locate the task by this id.
            if (scriptBatchGuid == Guid.Empty)
            {
                throw new InvalidOperationException("Уникальный глобальный идентификатор пакета заданий не может быть пустым");
            }

            // The "D" form matches the controller's batchGuid.ToString("D"), so stored and
            // incoming ids compare equal as strings.
            _externalServiceId = scriptBatchGuid.ToString("D");
            _externalServiceType = AsyncTaskExternalServiceType.GSS;

            _modifiedDateTime = DateTime.Now;

            _state = AsyncTaskState.Processing;
        }

        /// <summary>
        /// Отметить текущую асинхронную задачу как находящуюся на финальном этапе выполнения.
        /// </summary>
        /// <param name="scriptResult">Результат выполнения асинхронной задачи.</param>
        public void MarkAsFinalizing(string scriptResult)
        {
            // Only null throws. The controller rejects empty and whitespace output before this
            // call.
            _result = scriptResult ?? throw new ArgumentNullException(nameof(scriptResult));

            _modifiedDateTime = DateTime.Now;

            _state = AsyncTaskState.Finalizing;
        }

        /// <summary>
        /// Отметить текущую асинхронную задачу как завершённая.
        /// </summary>
        public void MarkAsCompleted()
        {
            // The finish time is set to exactly the same instant as the modified time.
            _modifiedDateTime = DateTime.Now;
            _finishDateTime = _modifiedDateTime;

            _state = AsyncTaskState.Completed;
        }

        /// <summary>
        /// Отметить текущую асинхронную задачу как неуспешно завершённая.
        /// </summary>
        /// <param name="errorCode">Код ошибки, возникшей в результате выполнения операции.</param>
        /// <param name="errorMessage">Сообщение об ошибке, возникшей в результате выполнения операции.</param>
        public void MarkAsFailed(string errorCode, string errorMessage)
        {
            // The code may be null, but the message is required. The current state is not checked
            // before the task is marked failed.
            _errorCode = errorCode;
            _errorMessage = errorMessage ?? throw new ArgumentNullException(nameof(errorMessage));

            _modifiedDateTime = DateTime.Now;
            _finishDateTime = _modifiedDateTime;

            _state = AsyncTaskState.Failed;
        }

        /// <summary>
        /// Отметить текущую асинхронную задачу как отменённая.
        /// </summary>
        /// <exception cref="InvalidOperationException">При отменении задачи произошла ошибка.</exception>
        public void MarkAsCancelled()
        {
            // The CanCancel check is repeated so that a direct call on a Completed, Failed or
            // Cancelled task throws instead of overwriting its state and finish time.
            var canCancelResult = CanCancel();

            if (canCancelResult.IsFailure)
            {
                throw new InvalidOperationException(canCancelResult.Error);
            }

            _modifiedDateTime = DateTime.Now;
            _finishDateTime = _modifiedDateTime;

            _state = AsyncTaskState.Cancelled;
        }
    }
}
