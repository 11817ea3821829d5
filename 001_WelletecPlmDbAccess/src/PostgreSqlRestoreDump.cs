/*
 * Restores a PostgreSQL dump by running batches from PostgreSqlDumpParser, with no statement-count
 * limit and about 10000 chars per batch, one command at a time; a failure is rethrown with the
 * batch text in front of the message.
 */
using System;
using System.IO;

namespace Welletec.Plm.DbAccess
{
	public class PostgreSqlRestoreDump
	{
		private readonly DbSession db;

		public PostgreSqlRestoreDump(DbSession dbSession)
		{
			if (dbSession.ServerType != Common.DbServerType.PostgreSql)
			{
				throw new ArgumentException("PostgreSql connection expected", nameof(dbSession));
			}

			db = dbSession;
		}

		public void Restore(TextReader reader)
		{
			string sql = "";
			try
			{
				foreach (string statement in PostgreSqlDumpParser.SplitStatements(reader, 0, 10000))
				{
					sql = statement;
					db.ExecuteCommand("PostgreSqlRestoreDump", statement);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(sql + ".\nОшибка: " + ex.Message, ex);
			}
		}
	}
}
