using Welletec.Plm.AppServer.Contracts;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Attributes;

namespace Welletec.Plm.AppServer.Contracts
{
  /// <summary>
  /// Members marked InWebApi are also exposed through the web API, while NotSupportedInWebApi ones
  /// (SignObject, SignFile) are reachable only through this contract. The check options are bit
  /// flags and may be combined: 5 means hashing (1) plus chain checking (4), and 15 sets all four.
  /// A revocationMode of 3 is OCSP (1) and CRL (2) together. revocationFlag is a single value from
  /// 0 to 2, not a flag set. The simple checks return 1 for a valid signature and 0 for an invalid
  /// one, not a bool.
  /// </summary>
  [ServiceContract]
  public interface IDigitalSignatureContract
  {
    /// <summary>
    /// Добавление обычной ЭП на день добавления на версию объекта для указанной роли подписываемого
    /// Если данной роли уже подписан, то эта ЭП будет перезаписана при rewrite=true
    /// </summary>
    [InWebApi]
    [OperationContract]
    void SignObjectSimple(int objId, string role, bool rewrite);

    /// <summary>
    /// Добавление обычной ЭП на день добавления на файл объета для указанной роли подписываемого
    /// Если данной роли уже подписан, то эта ЭП будет перезаписана при rewrite=true
    /// </summary>
    /// <param name="docId">Идинтификатор файла</param>
    /// <param name="fileName">Имя файла</param>
    /// <param name="localname">Локальное имя файла</param>
    /// <param name="role">Роль подписанта</param>
    /// <param name="rewrite">Перезаписывать ли подпись если данной роли уже подписан</param>
    [InWebApi]
    [OperationContract]
    void SignFileSimple(int docId, string fileName, string localname, string role, bool rewrite);

    /// <summary>
    /// Добавление квалифицированной ЭП на версию объекта для указанной роли подписываемого
    /// Если данной роли уже подписан, то эта ЭП будет перезаписана при rewrite=true
    /// </summary>
    [InWebApi]
    [OperationContract]
    void SignObjectStrong(int objId, byte[] sign, string role, bool rewrite);

    /// <summary>
    /// Добавление квалифицированной ЭП на файл объета для указанной роли подписываемого
    /// Если данной роли уже подписан, то эта ЭП будет перезаписана
    /// </summary>
    [InWebApi]
    [OperationContract]
    void SignFileStrong(int fileId, byte[] sign, string role, bool rewrite);

    /// <summary>
    /// Проверка обычной ЭП файла
    /// </summary>
    /// <param name="docId">Идентификатор файла</param>
    /// <param name="fileName">Имя файла</param>
    /// <param name="localname">Локальное имя файла</param>
    /// <returns>Корректна ли ЭП: 1-корректна, 0-некорректна</returns>
    [InWebApi]
    [OperationContract]
    int CheckFileSignSimple(int docId, string fileName, string localname);

    /// <summary>
    /// Проверка квалифицированной ЭП файла
    /// </summary>
    /// <param name="docId">Идентификатор файла</param>
    /// <param name="filename">Имя файла</param>
    /// <param name="localname">Локальное имя файла</param>
    /// <param name="options">Опции проверки: 1 - использовать хеширование, 2 - игнорировать повторную проверку с целью определения скомпрометированности, 4 - проверять цепочку сертификатов, 8 - использовать закешированный список отозванных сертификатов</param>
    /// <param name="revocationMode">Режим проверки OCSP/CRL: 1 - OCSP, 2 - CRL, 3 - OCSP и CRL</param>
    /// <param name="revocationFlag">Степень проверки: 0 - только конечный сертификат, 1 - только не конечный сертификат, 2 - весь путь</param>
    /// <returns>Таблица с результатами проверки ЭП</returns>
    [InWebApi]
    [OperationContract]
    TableResult CheckFileSign(int docId, string filename, string localname, int options, int revocationMode, int revocationFlag, int verificationFlags);

    /// <summary>
    /// Проверка обычной ЭП версии объекта
    /// </summary>
    /// <returns>Корректна ли ЭП: 1-корректна, 0-некорректна</returns>
    [InWebApi]
    [OperationContract]
    int CheckObjectSignSimple(int objId);

    /// <summary>
    /// Проверка квалифицированной ЭП версии объекта
    /// </summary>
    /// <param name="options">Опции проверки: 1 - использовать хеширование, 2 - игнорировать повторную проверку с целью определения скомпрометированности, 4 - проверять цепочку сертификатов, 8 - использовать закешированный список отозванных сертификатов</param>
    /// <param name="revocationMode">Режим проверки OCSP/CRL: 1 - OCSP, 2 - CRL, 3 - OCSP и CRL</param>
    /// <param name="revocationFlag">Степень проверки: 0 - только конечный сертификат, 1 - только не конечный сертификат, 2 - весь путь</param>
    /// <returns>Таблица с результатами проверки ЭП</returns>
    [InWebApi]
    [OperationContract]
    TableResult CheckObjectSign(int versionId, int options, int revocationMode, int revocationFlag, int verificationFlags);

    /// <summary>
    /// Возвращает список ролей на подпись доступных для текущего пользователя
    /// </summary>
    /// <returns>Список ролей на подпись</returns>
    [InWebApi]
    [OperationContract]
    TableResult GetSignRolesByUser();

    /// <summary>
    /// Возвращает информация об ЭП для указанного файла
    /// </summary>
    /// <param name="fileId">Идентификатор файла</param>
    /// <returns>Информация об ЭП файла</returns>
    [InWebApi]
    [OperationContract]
    TableResult GetFileSigners(int fileId);

    /// <summary>
    /// Возвращает информация об ЭП для указанной версии объекта
    /// </summary>
    /// <param name="objId">Идентификатор версии объекта</param>
    /// <returns>Информация об ЭП файла</returns>
    [InWebApi]
    [OperationContract]
    TableResult GetObjectSigners(int objId);
    
    /// <summary>
    /// Возвращает список ролей на подпись
    /// </summary>
    /// <returns>Список ролей на подпись</returns>
    [InWebApi]
    [OperationContract]
    TableResult GetSignRoles();

    /// <summary>
    /// Добавление квалифицированной ЭП
    /// </summary>
    /// <param name="inIdVersion">Идентификатор версии объекта</param>
    /// <param name="vaSign">Данные ЭП</param>
    [NotSupportedInWebApi]
    [OperationContract]
    void SignObject(int inIdVersion, byte[] vaSign);

    /// <summary>
    /// Добавление квалифицированной ЭП файла
    /// </summary>
    /// <param name="inIdFile">Идентификатор файла</param>
    /// <param name="vaSign"> Данные ЭП</param>
    [NotSupportedInWebApi]
    [OperationContract]
    void SignFile(int inIdFile, byte[] vaSign);

    /// <summary>
    /// Возвращает данные ЭП файла
    /// </summary>
    /// <param name="inIdFile">Идентификатор файла</param>
    /// <returns>Данные ЭП файла</returns>
    [InWebApi]
    [OperationContract]
    TableResult GetFileSigns(int inIdFile);

    /// <summary>
    /// inIdVersion and the type, product and version strings are both ways to point at an object
    /// version. inParams is passed through as an int.
    /// </summary>
    [InWebApi]
    [OperationContract]
    TableResult GetObject(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams);
    
    /// <summary>
    /// Allowed sign roles depend on the user, the type and the state name together.
    /// GetSignRolesByUser, by contrast, takes the current user.
    /// </summary>
    [InWebApi]
    [OperationContract]
    TableResult GetAllowedSignRoles(string userName, string typeName, string stateName);

    /// <summary>
    /// This takes many ids in one call and returns one TableResult for all of them, so clients
    /// avoid one round trip per object.
    /// </summary>
    [InWebApi]
    [OperationContract]
    TableResult GetInfoAboutSignForObjects(int[] ids);

    /// <summary>
    /// Метод для загрузки квалифицированной ЭП на версию объекта
    /// </summary>
    /// <param name="objectId">Идентификатор объекта</param>
    /// <param name="signVersion">Версия ЭП</param>
    /// <param name="sign">Данные ЭП</param>
    [InWebApi]
    [OperationContract]
    void LoadStrongObjectSign(int objectId, int signVersion, byte[] sign);

    /// <summary>
    /// Метод для загрузки обычной ЭП на версию объекта
    /// </summary>
    /// <param name="objectId">Идентификатор объекта</param>
    /// <param name="signVersion">Версия ЭП</param>
    /// <param name="sign">Данные ЭП</param>
    /// <param name="signers">Массив кортежей типа Дата-Роль-Пользователь-Пользователья операционная система(под которой была создана ЭП)</param>
    [InWebApi]
    [OperationContract]
    void LoadSimpleObjectSign(int objectId, int signVersion, byte[] sign, object[] signers);

    /// <summary>
    /// Метод для загрузки квалифицированной ЭП на файл версии объекта
    /// </summary>
    /// <param name="fileId">Идентификатор файла</param>
    /// <param name="signVersion">Версия ЭП</param>
    /// <param name="sign">Данные ЭП</param>
    [InWebApi]
    [OperationContract]
    void LoadStrongFileSign(int fileId, int signVersion, byte[] sign);

    /// <summary>
    /// Метод для загрузки обычной ЭП на файл версии объекта
    /// </summary>
    /// <param name="fileId">Идентификатор файла</param>
    /// <param name="signVersion">Версия ЭП</param>
    /// <param name="sign">Данные ЭП</param>
    /// <param name="signers">Массив кортежей типа Дата-Роль-Пользователь-Пользователья операционная система(под которой была создана ЭП)</param>
    [InWebApi]
    [OperationContract]
    void LoadSimpleFileSign(int fileId, int signVersion, byte[] sign, object[] signers);

    /// <summary>
    /// As LoadStrongObjectSign / LoadSimpleObjectSign; skipByMarker - пропустить объекты с маркером.
    /// </summary>
    [OperationContract(Name = "LoadStrongObjectSignWithMarker")]
    void LoadStrongObjectSign(int objectId, int signVersion, byte[] sign, bool skipByMarker);

    [OperationContract(Name = "LoadSimpleObjectSignWithMarker")]
    void LoadSimpleObjectSign(int objectId, int signVersion, byte[] sign, object[] signers, bool skipByMarker);

    [OperationContract]
    void DelObjectSigner(int objectId, string userLogin, string signRoleName);

    [OperationContract]
    void DelFileSigner(int fileId, string userLogin, string signRoleName);
  }
}
