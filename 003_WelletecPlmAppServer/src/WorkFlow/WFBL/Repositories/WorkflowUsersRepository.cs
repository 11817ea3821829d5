using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using System;
using System.Data;
using System.Linq;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

/// <summary>
/// Описывает репозиторий по работе с пользователями.
/// </summary>
public sealed class WorkflowUsersRepository
{
    /// <summary>
    /// The login comes from the metadata contract as the _NAME column of the first row; First()
    /// throws when the current-user query returns no rows.
    /// </summary>
    private readonly IMetaDataContract _metaDataContract;
    /// <summary>
    /// The user id comes from the connection contract instead, so the login and the id are read
    /// from separate sources.
    /// </summary>
    private readonly IConnectionContract _connectionContract;

    /// <summary>
    /// Инициализирует экземпляр репозитория работы с пользователями.
    /// </summary>
    /// <param name="metaDataContract">Контракт работы с метаданными.</param>
    /// <param name="connectionContract">Контракт работы с соединениями с СУБД.</param>
    public WorkflowUsersRepository(IMetaDataContract metaDataContract, IConnectionContract connectionContract)
    {
        _metaDataContract = metaDataContract ?? throw new ArgumentNullException(nameof(metaDataContract));
        _connectionContract = connectionContract ?? throw new ArgumentNullException(nameof(connectionContract));
    }

    /// <summary>
    /// Получает логин текущего пользователя.
    /// </summary>
    /// <returns></returns>
    public string GetCurrentUserLogin()
        => _metaDataContract.GetInfoAboutCurrentUser().ToDataTable().AsEnumerable().Select(r => r.Field<string>("_NAME")).First();

    /// <summary>
    /// Получает идентификатор текущего пользователя.
    /// </summary>
    /// <returns></returns>
    public int GetCurrentUserId() => _connectionContract.CurrentUserID;
}
