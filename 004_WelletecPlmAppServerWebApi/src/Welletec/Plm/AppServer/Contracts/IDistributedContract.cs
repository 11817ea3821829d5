using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Attributes;
using CSharpFunctionalExtensions;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.AppServer.Contracts;

/// <summary>
/// Провайдер методов, используемых KBPlm Sync.
/// </summary>
[ServiceContract]
public interface IDistributedContract
{
    /// <summary>
    /// Запустить задачу на копирование файлов между установщиками.
    /// </summary>
    /// <param name="sourceVersionId">ID версии из которой копируем файлы.</param>
    /// <param name="destinationVersionId">ID версии, в которую подгружаем файл.</param>
    /// <param name="destinationAddress">Адрес, на котором расположен и работает сервер приложений
    /// на удалённой машине. Адрес должен включать в себя
    /// и порт сервера приложений на удалённой машине.</param>
    /// <param name="destinationDatabase">База данных с которой
    /// будем устанавливать соединение.</param>
    /// <param name="destinationWebLoodsmanSessionId">Id сессии
    /// Loodsman Web для соединения.</param>
    /// <param name="destinationLogin">Логин пользователя
    /// Loodsman Web с которым будем аутентифицироваться.</param>
    /// <param name="destinationPassword">Пароль пользователя
    /// с которым будем аутентифицироваться.</param>
    /// <param name="sourceObjectState">Состояние объектов на текущем сервере. Для того чтобы выполнить удалениие необходимо разводнить все объекты до данного состояния</param>
    /// <param name="destinationObjectState">Состояние в которое нужно перевести объектов на целевом сервере</param>
    /// <returns>ID задачи.</returns>
    [InWebApi]
    [OperationContract]
    string StartTransferFilesTask(
        int sourceVersionId,
        int destinationVersionId,
        string destinationAddress,
        string destinationDatabase,
        string destinationWebLoodsmanSessionId,
        string destinationLogin, string destinationPassword,
        string sourceObjectState,
        string destinationObjectState);

    /// <summary>
    /// Получить статус задачи на копирование файлов.
    /// </summary>
    /// <param name="jobId">ID задачи.</param>
    /// <returns></returns>
    [InWebApi]
    [OperationContract]
    string GetStatusTransferFilesTask(string jobId);

    /// <summary>
    /// (не используется) Отменить выполнение задачи на копирование файлов.
    /// </summary>
    /// <param name="jobId">ID задачи.</param>
    [InWebApi]
    [OperationContract]
    void CancelTransferFilesTask(string jobId);

    /// <summary>
    /// Получить распределенные свойства для объектов.
    /// </summary>
    /// <param name="ids">ID объектов.</param>
    /// <returns>Список объектов (версий, блокировок, вариантов исполнения), для которых существуют одинаковые глобальные идентификаторы.</returns>
    [OperationContract]
    TableResult GetDistributedPropsForObjects(int[] ids);

    /// <summary>
    /// Задать глобальные идентифакторы для i-го типа объектов.
    /// </summary>
    /// <param name="objectType">Тип объекта.</param>
    /// <param name="objectGuids">Список объектов с глобальными идентификаторами (номер версии, номер блокировки, номер варианта исполнения, ID назначения, глобальный идентификатор).</param>
    /// <returns>Список объектов (версий, блокировок, вариантов исполнения), для которых существуют одинаковые глобальные идентификаторы.</returns>
    [OperationContract]
    TableResult SetObjectGuids(int objectType, object[] objectGuids);

    /// <summary>
    /// Задать признак представительства по версий.
    /// </summary>
    /// <param name="objectList">Список объектов-версий с параметрами представительства (Номер версии, номер блокировки, номер варианта исполнения, является представителем, является участником).</param>
    /// <returns>Список объектов (версий, блокировок, вариантов исполнения), для которых не получилось задать признак представительства.</returns>
    [OperationContract]
    TableResult SetIsOriginAndParticipantForObjects(object[] objectList);

    /// <summary>
    /// Задать признак заглушки по версии.
    /// </summary>
    /// <param name="versionList">Список версий с параметрами заглушки (номер версии, является заглушкой).</param>
    /// <returns>Список объектов (версий), для которых не получилось задать признак заглушки.</returns>
    [OperationContract]
    TableResult SetStubVersions(object[] versionList);

    /// <summary>
    /// FT19038: Получить журнал выполнения опубликации.
    /// </summary>
    /// <param name="publicationId">ID опубликации.</param>
    /// <returns></returns>
    [OperationContract]
    TableResult GetPackageLogByPublication(int publicationId);

    /// <summary>
    /// FT19038: Получить журнал выполнения пакета
    /// </summary>
    /// <param name="packageId"></param>
    /// <returns></returns>
    [OperationContract]
    TableResult GetPackageLogByPackage(int packageId);

    /// <summary>
    /// FT19038: Добавить в журнал запись о действии c опубликацией/пакетом
    /// </summary>
    /// <param name="status"></param>
    /// <param name="operation"></param>
    /// <param name="publicationId"></param>
    /// <param name="packageId"></param>
    /// <param name="messsage"></param>
    /// <param name="userName"></param>
    /// <param name="syncLogId">Запись журнала синхронизации (0 — нет).</param>
    [OperationContract]
    void SetPackageLog(int status, int operation, int publicationId, int packageId, string messsage, string userName, int syncLogId);
}
