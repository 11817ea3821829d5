using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.Contracts;

/// <summary>
/// Предоставляет возможности для операций с объектами, к которым была применена подпись с помощью криптографических функций.
/// </summary>
[ServiceContract]
public interface ICryptoSignContract
{
    /// <summary>
    /// Осуществляет подпись объекта.
    /// </summary>
    /// <param name="objectId">Идентификатор объекта.</param>
    /// <param name="certificateData">Данные сертификата.</param>
    /// <param name="certificatePassword">Пароль сертификата.</param>
    /// <param name="signRoleName">Элемент подписи.</param>
    /// <param name="errorMessage">Сообщения ошибок переданные от криптографической библиотеки.</param>
    /// <returns>Возвращает целостность подписи.</returns>
    [ComExportIgnore]
    [OperationContract]
    bool SignObjectStrong(int objectId, byte[] certificateData, string certificatePassword, string signRoleName,
        out string errorMessage);

    /// <summary>
    /// Осуществляет подпись файла.
    /// </summary>
    /// <param name="fileId">Идентификатор объекта-файла.</param>
    /// <param name="certificateData">Данные сертификата.</param>
    /// <param name="certificatePassword">Пароль сертификата.</param>
    /// <param name="signRoleName">Элемент подписи.</param>
    /// <param name="errorMessage">Сообщения ошибок переданные от криптографической библиотеки.</param>
    /// <returns>Возвращает целостность подписи.</returns>
    [ComExportIgnore]
    [OperationContract]
    bool SignFileStrong(int fileId, byte[] certificateData, string certificatePassword, string signRoleName,
        out string errorMessage);

    /// <summary>
    /// Получает содержимое файла для подписи объекта.
    /// </summary>
    /// <param name="fileId">Идентификтор файла.</param>
    /// <param name="fileContent">Содержимое файла для подписи объекта.</param>
    /// <returns>Возвращает булево значение, указывающее на то, что содержимое удалось взять.</returns>
    [ComExportIgnore]
    [OperationContract]
    bool TryGetFileContent(int fileId, out byte[] fileContent);
}
