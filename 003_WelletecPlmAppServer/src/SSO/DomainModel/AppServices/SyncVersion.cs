using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.DomainModel.AppServices
{
    /// <summary> Whether the database follows the SSO service: its property "SSOSync" is 1. </summary>
    public sealed class IsSyncSSOFromDatabaseQuery : IQuery<bool>
    {
    }

    /// <summary> The version (timestamp) of the last SSO message the database applied; null before the first. </summary>
    public sealed class GetCurrentSyncVersionQuery : IQuery<DateTime?>
    {
    }

    /// <summary> Stores the version (timestamp) of the SSO message just applied. </summary>
    public sealed class SaveOrUpdateSyncVersionCommand : ICommand
    {
        public SaveOrUpdateSyncVersionCommand(string currentSyncVersion)
        {
            CurrentSyncVersion = currentSyncVersion;
        }

        public string CurrentSyncVersion { get; }
    }

    /// <summary> The handlers of the sync-version queries and command, on the database of the current session. </summary>
    public sealed class SyncVersionHandlers(DbSessionProvider dbSessionProvider) :
        IQueryHandler<IsSyncSSOFromDatabaseQuery, bool>,
        IQueryHandler<GetCurrentSyncVersionQuery, DateTime?>,
        ICommandHandler<SaveOrUpdateSyncVersionCommand>
    {
        public bool Handle(IsSyncSSOFromDatabaseQuery query)
        {
            var property = DbLoodsmanSession
                .COMM_GetDbPropertySSOSync(dbSessionProvider.GetAuthDbSession(), Welletec.Plm.DbAccess.Result.List<DtoCOMM_GetDbPropertySSOSync>)
                .FirstOrDefault();
            return int.TryParse(property?._PARAMVALUE, out var value) && value == 1;
        }

        public DateTime? Handle(GetCurrentSyncVersionQuery query) =>
            DbLoodsmanSession
                .COMM_GetSSOSyncVersion(dbSessionProvider.GetAuthDbSession(), Welletec.Plm.DbAccess.Result.List<DtoCOMM_GetSSOSyncVersion>)
                .FirstOrDefault()?._SYNC_VERSION;

        public Result Handle(SaveOrUpdateSyncVersionCommand command)
        {
            if (!DateTime.TryParse(command.CurrentSyncVersion, out var version))
                return Result.Failure($"Версия синхронизации \"{command.CurrentSyncVersion}\" не является датой");

            dbSessionProvider.GetAuthDbSession().COMM_SetSSOSyncVersion(version);
            return Result.Success();
        }
    }
}
