/*
 * Query that DbSession returns for blank text. Executing it as a non-query completes immediately
 * and does nothing, while building a command or reading results throws InvalidOperationException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.DbAccess
{
    internal class EmptyQuery : DbQuery
    {
        /// <summary>
        /// Passes null for both base arguments, and QueryText and Parameters report null too.
        /// </summary>
        public EmptyQuery() : base(null, null)
        {
        }

        public override string QueryText => null;

        public override QueryParameters Parameters => null;

        protected override DbCommand CreateCommand()
        {
            throw new InvalidOperationException("EmptyQuery can't be executed");
        }

        protected override Task ExecuteNonQueryAsync(bool async, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        protected override Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, bool async, CancellationToken cancellationToken)
        {
            throw new InvalidOperationException("EmptyQuery can't be executed as reader");
        }
    }
}
