/*
 * Wraps one ADO.NET transaction with an Active flag that commit, rollback and dispose all clear,
 * so DbSession can tell a finished scope from a live one.
 */
using System;
using System.Data.Common;

namespace Welletec.Plm.DbAccess
{
    public class DbTransactionScope : IDisposable
    {
        public DbTransaction DbTransaction { get; }

        public bool Active { get; private set; } = true;

        public DbTransactionScope(DbTransaction transaction)
        {
            DbTransaction = transaction;
        }

        public void Commit()
        {
            if (!Active)
            {
                throw new InvalidOperationException("Транзакция не запущена");
            }

            DbTransaction.Commit();
            Active = false;
        }

        /// <summary>
        /// Rollback after completion does nothing. A null Connection means there is nothing left to
        /// roll back.
        /// </summary>
        public void Rollback()
        {
            if (!Active)
            {
                return;
            }

            if (DbTransaction.Connection != null)
            {
                DbTransaction.Rollback();
            }

            Active = false;
        }

        public void Dispose()
        {
            DbTransaction.Dispose();
            Active = false;
        }
    }
}
