namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Job-based contract: StartTransfer returns a job ID string, which is the only handle GetJobStatus
/// and Cancel accept. Deleting local version files before copying means a failed transfer can leave
/// the version without files, so status must be checked.
/// </summary>
public interface IFileTransferService
{
    /// <summary>
    /// Удалить на данном сервере файлы версии переданного объекта и перенести файлы
    /// версии, заданного второй версией версии первого объекта, с удалённого
    /// сервера с аутентификацией по LDAP. IIS на удалённом сервере должен быть
    /// настроен на приём файлов через веб-сокеты.
    /// </summary>
    /// <param name="sourceVersionId">ID версии с которе переносить объекты.</param>
    /// <param name="destinationVersionId">ID версии в которую переносить объекты.</param>
    /// <param name="destinationAddress">Адрес, на котором расположен и работает сервер приложений на удалённой машине. Адрес должен включать в себя и порт сервера приложений на удалённой машине.</param>
    /// <param name="destinationDatabase">База данных с которой будем устанавливать соединение.</param>
    /// <param name="destinationWebLoodsmanSessionId">Id сессии Loodsman Web для соединения.</param>
    /// <param name="destinationLogin">Логин пользователя Loodsman Web с которым будем аутентифицироваться.</param>
    /// <param name="destinationPassword">Пароль пользователя с которым будем аутентифицироваться.</param>
    /// <param name="destinationObjectState">Состояние в которое нужно перевести объектов на целевом сервере</param>
    /// <param name="sourceObjectState">Состояние объектов на текущем сервере. Для того чтобы выполнить удалениие необходимо разводнить все объекты до данного состояния</param>
    /// <returns></returns>
    string StartTransfer(
        int sourceVersionId,
        int destinationVersionId,
        string destinationAddress,
        string destinationDatabase,
        string destinationWebLoodsmanSessionId,
        string destinationLogin, string destinationPassword,
        string sourceObjectState, string destinationObjectState);

    /// <summary>
    /// Загрузить состояние задания на перенос файлов.
    /// </summary>
    /// <param name="jobId">ID задания.</param>
    /// <returns></returns>
    string GetJobStatus(string jobId);

    /// <summary>Удалить выполняющееся задание на перенос файлов.</summary>
    /// <param name="jobId">ID задания.</param>
    void Cancel(string jobId);
}
