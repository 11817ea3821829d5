/*
 * Tracks one provider transaction and whether it is still active. Commit requires an active
 * transaction; Rollback and Dispose are allowed at any time and leave it inactive.
 */
namespace Welletec.Plm.DbAccess
{
    using System;
    using System.Data.Common;

    public class DbTransactionScope : IDisposable
    {
        public DbTransaction DbTransaction { get; }

        public bool Active { get; private set; } = true;

        public DbTransactionScope(DbTransaction transaction) => DbTransaction = transaction;

        public void Commit()
        {
            if (!Active)
                throw new InvalidOperationException("Транзакция не запущена");

            this.DbTransaction.Commit();
            this.Active = false;
        }

        public void Rollback()
        {
            if (!Active)
                return;

            // A transaction whose connection is already gone is only marked inactive.
            if (this.DbTransaction.Connection != null)
                this.DbTransaction.Rollback();

            Active = false;
        }

        public void Dispose()
        {
            this.DbTransaction.Dispose();
            this.Active = false;
        }
    }
}
