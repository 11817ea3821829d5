using CSharpFunctionalExtensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic
{
    /// <summary>
    /// Асинхронная задача.
    /// </summary>
    public abstract class AsyncTask : Entity<long>
    {
        /// <summary>
        /// Результат выполнения асинхронной задачи.
        /// </summary>
        protected string _result;

        /// <summary>
        /// Отображаемые данные о результате выполнения для клиентской стороны.
        /// </summary>
        protected string _displayInfo;

        /// <summary>
        /// Категория асинхронной задачи.
        /// </summary>
        protected AsyncTaskCategory _category;

        /// <summary>
        /// Дата и время запуска асинхронной задачи.
        /// </summary>
        protected DateTime _startDateTime;

        /// <summary>
        /// Дата и время последнего изменения асинхронной задачи (актуализация статуса, результата, дата и время окончания).
        /// </summary>
        protected DateTime _modifiedDateTime;

        /// <summary>
        /// Дата и время окончания асинхронной задачи.
        /// </summary>
        protected DateTime? _finishDateTime;

        /// <summary>
        /// Код ошибки, возникшей в результате выполнения асинхронной задачи.
        /// </summary>
        protected string _errorCode;

        /// <summary>
        /// Сообщение об ошибке, возникшей в результате выполнения асинхронной задачи.
        /// </summary>
        protected string _errorMessage;

        /// <summary>
        /// Уникальный идентификатор задачи во сторонней системе.
        /// </summary>
        protected string _externalServiceId;

        /// <summary>
        /// Тип сторонней системы, в которой была запущена асинхронная задача.
        /// </summary>
        protected AsyncTaskExternalServiceType _externalServiceType;

        /// <summary>
        /// Состояние асинхронной задачи.
        /// </summary>
        protected AsyncTaskState _state;

        /// <summary>
        /// Отображаемые данные о результате выполнения для клиентской стороны.
        /// </summary>
        public virtual string DisplayInfo => _displayInfo;

        /// <summary>
        /// Результат выполнения асинхронной задачи.
        /// </summary>
        public virtual string Result => _result;

        /// <summary>
        /// Категория асинхронной задачи.
        /// </summary>
        public virtual AsyncTaskCategory Category => _category;

        /// <summary>
        /// Дата и время запуска асинхронной задачи.
        /// </summary>
        public virtual DateTime StartDateTime => _startDateTime;

        /// <summary>
        /// Дата и время последнего изменения асинхронной задачи (актуализация статуса, результата, дата и время окончания).
        /// </summary>
        public virtual DateTime ModifiedDateTime => _modifiedDateTime;

        /// <summary>
        /// Дата и время окончания асинхронной задачи.
        /// </summary>
        public virtual DateTime? FinishDateTime => _finishDateTime;

        /// <summary>
        /// Код ошибки, возникшей в результате выполнения асинхронной задачи.
        /// </summary>
        public virtual string ErrorCode => _errorCode;

        /// <summary>
        /// Сообщение об ошибке, возникшей в результате выполнения асинхронной задачи.
        /// </summary>
        public virtual string ErrorMessage => _errorMessage;

        /// <summary>
        /// Уникальный идентификатор задачи во сторонней системе.
        /// </summary>
        public virtual string ExternalServiceId => _externalServiceId;

        /// <summary>
        /// Тип сторонней системы, в которой была запущена асинхронная задача.
        /// </summary>
        public virtual AsyncTaskExternalServiceType ExternalServiceType => _externalServiceType;

        /// <summary>
        /// Состояние асинхронной задачи.
        /// </summary>
        public virtual AsyncTaskState State => _state;


        /// <summary>
        /// Конструктор внутренней сущности, требуемой работ сторонних инструментов (например, EF).
        /// </summary>
        protected AsyncTask()
        {
        }

        /// <summary>
        /// Проверить, что асинхронная задача может быть отменена.
        /// </summary>
        public virtual CSharpFunctionalExtensions.Result CanCancel()
        {
            // Completed, Failed and Cancelled are terminal and cannot be cancelled. Each has its
            // own message so a 409 response says which one applies.
            if (_state == AsyncTaskState.Completed)
            {
                return CSharpFunctionalExtensions.Result.Failure("Нельзя отменить успешно завершённую асинхронную задачу");
            }

            if (_state == AsyncTaskState.Failed)
            {
                return CSharpFunctionalExtensions.Result.Failure("Нельзя отменить неуспешно завершённую асинхронную задачу");
            }

            if (_state == AsyncTaskState.Cancelled)
            {
                return CSharpFunctionalExtensions.Result.Failure("Нельзя отменить асинхронную задачу, которая ранее уже была отменена");
            }

            // Every other state can be cancelled, including Pending, Processing and Finalizing.
            return CSharpFunctionalExtensions.Result.Success();
        }
    }
}
