using AppServer.Configuration;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.Utils
{
    /// <summary>
    /// Runs the commands and queries of one queue agent on its database: the agent's client session is bound to the
    /// database of LoodsmanCommon.ini named by the queue and made the current one while the handler runs.
    /// </summary>
    public sealed class Messages
    {
        private readonly IServiceProvider _provider;
        private readonly ClientSession _session;
        private readonly string _databaseName;

        public Messages(IServiceProvider provider, ClientSession session, string databaseName)
        {
            _provider = provider;
            _session = session;
            _databaseName = databaseName;
        }

        public Result Dispatch(ICommand command, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            using (Enter())
                return _provider.GetRequiredService<CommandAndQueryResolver>().Handle(command);
        }

        public TResult Dispatch<TResult>(IQuery<TResult> query, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            using (Enter())
                return _provider.GetRequiredService<CommandAndQueryResolver>().Handle(query);
        }

        private IDisposable Enter()
        {
            _session.Database ??= _provider.GetRequiredService<LoodsmanCommonConfiguration>().GetDbList()
                .FirstOrDefault(x => string.Equals(x.DatabaseName, _databaseName, StringComparison.OrdinalIgnoreCase));
            return ServiceOperationContext.Enter(new ServiceOperationContext(_session));
        }
    }
}
