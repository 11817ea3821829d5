/*
 * Stands in for a query whose text is blank. A non-query execution completes at once without
 * touching the database; creating a command or reading results throws.
 */
namespace Welletec.Plm.DbAccess
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Threading;
    using System.Threading.Tasks;

    internal class EmptyQuery : DbQuery
    {
        /// <summary>
        /// No name or session is passed to the base class.
        /// </summary>
        public EmptyQuery()
            : base(null, null)
        {
        }

        public override string QueryText { get; }

        public override QueryParameters Parameters { get; }

        protected override DbCommand CreateCommand()
        {
            throw new InvalidOperationException("EmptyQuery can't be executed");
        }

        /// <summary>
        /// Returns an already completed task, so both sync and async callers finish immediately.
        /// </summary>
        protected override Task ExecuteNonQueryAsync(bool async, CancellationToken cancellationToken)
            => Task.CompletedTask;

        protected override Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, bool async, CancellationToken cancellationToken)
        {
            throw new InvalidOperationException("EmptyQuery can't be executed as reader");
        }
    }
}
