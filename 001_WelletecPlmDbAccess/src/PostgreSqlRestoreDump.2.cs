using System;
using System.IO;
using Welletec.Plm.Common;
using Npgsql;

namespace Welletec.Plm.DbAccess
{
	/// <summary>
	/// Restores a plain-text PostgreSQL dump by running it batch by batch on a PostgreSQL session.
	/// </summary>
	public class PostgreSqlRestoreDump
	{
		public PostgreSqlRestoreDump(DbSession dbSession)
		{
			if (dbSession.ServerType != DbServerType.PostgreSql)
				throw new ArgumentException("PostgreSql connection expected", nameof(dbSession));
			db = dbSession;
		}

		public void Restore(TextReader reader)
		{
			string last = "";
			try
			{
				// You need to split all statements in the dump. 
				// This cannot be done simply by splitting in lines because COPY data and string literals may contain line breaks (\n),
				// which means that \n can be part of statement .
				foreach (string statement in PostgreSqlDumpParser.SplitStatements(reader, 0, 10000))
				{
					last = statement;
					db.ExecuteCommand("PostgreSqlRestoreDump" , statement);
				}
			}
			catch (Exception ex)
			{
				// The failing batch text is put into the message to show which statement failed.
				throw new Exception(last + ".\nОшибка: " + ex.Message, ex);
			}
		}

		private readonly DbSession db;
	}
}
