/*
 * Wraps stored procedures for user properties, system settings, numbering sequences and calendars
 * as DbSession extension methods. Each carries one SQL Server text and one PostgreSQL text that
 * call a procedure of the same name in the dbo or md_types schema. Every method builds a
 * QueryParameters set whose keys match the :key: placeholders in both texts, and passes its own
 * nameof as the query name. Reads hand the query from CreateQuery to the caller's executor and
 * return whatever it returns; writes go through ExecuteCommand, and those with a result read an
 * output parameter from what ExecuteCommand returns.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the user properties, system settings, sequences (numerators), user sets and calendars.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// The executor receives the query typed to DtoPROC_GetUserProperty rows, so the caller
        /// decides how to run and read it, and T is whatever the executor returns.
        /// </summary>
        public static T PROC_GetUserProperty<T>(this DbSession db, string name, Func<IDbQuery<DtoPROC_GetUserProperty>, T> executor)
        {
            // Both texts bind the name as a named procedure argument; only the PostgreSQL text
            // adds cr => :pCr:, which the parameter set here does not hold.
            const string MSSQL = "exec dbo.prGetUserProperty @p_name = :name:";
            const string PGSQL = "exec md_types.prGetUserProperty(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // nameof ties the query name to the method name, so renaming the method also renames
            // the query.
            return executor(db.CreateQuery<DtoPROC_GetUserProperty>(nameof(PROC_GetUserProperty), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// value is bound as DbType.Binary exactly as passed, with no conversion in this method.
        /// </summary>
        public static void PROC_SetUserProperty(this DbSession db, string name, byte[] value)
        {
            const string MSSQL = "exec dbo.prSetUserProperty @p_name = :name:, @p_value = :value:";
            const string PGSQL = "exec md_types.prSetUserProperty(p_name => :name:, p_value => :value:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "value", DbType.Binary, value }
            };
            // Nothing is read back; the command runs only for its effect.
            db.ExecuteCommand(nameof(PROC_SetUserProperty), MSSQL, PGSQL, parameters);
        }

        public static void PROC_DelUserProperty(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelUserProperty @p_name = :name:";
            const string PGSQL = "exec md_types.prDelUserProperty(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(PROC_DelUserProperty), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The settings' ids, names and value sizes (_ID, _NAME, _SIZE).
        /// </summary>
        public static T PROC_GetSystemSettingList<T>(this DbSession db, Func<IDbQuery<DtoPROC_GetSystemSettingList>, T> executor)
        {
            // The SQL Server call takes no arguments, but the PostgreSQL call still names the cr
            // argument, so the parameter set is empty while the two texts differ.
            const string MSSQL = "exec dbo.prGetSystemSettingList";
            const string PGSQL = "exec md_types.prGetSystemSettingList(cr => :pCr:);";
            return executor(db.CreateQuery<DtoPROC_GetSystemSettingList>(nameof(PROC_GetSystemSettingList), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T PROC_GetSystemSetting<T>(this DbSession db, string name, Func<IDbQuery<DtoPROC_GetSystemSetting>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSystemSetting @p_name = :name:";
            const string PGSQL = "exec md_types.prGetSystemSetting(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // The typed DtoPROC_GetSystemSetting query goes to the executor unrun; this method
            // neither runs it nor reads its rows.
            return executor(db.CreateQuery<DtoPROC_GetSystemSetting>(nameof(PROC_GetSystemSetting), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Writes a setting; a null value removes it.
        /// </summary>
        public static void PROC_SetSystemSetting(this DbSession db, string name, byte[] value)
        {
            // Uses the same placeholder names and binary binding as PROC_SetUserProperty; only the
            // procedure differs.
            const string MSSQL = "exec dbo.prSetSystemSetting @p_name = :name:, @p_value = :value:";
            const string PGSQL = "exec md_types.prSetSystemSetting(p_name => :name:, p_value => :value:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "value", DbType.Binary, value }
            };
            db.ExecuteCommand(nameof(PROC_SetSystemSetting), MSSQL, PGSQL, parameters);
        }

        public static void PROC_SetSystemSettingName(this DbSession db, string oldName, string newName)
        {
            // Argument order matters: oldName binds to p_oldName and newName to p_newName, so
            // swapping the two arguments swaps the direction of the rename.
            const string MSSQL = "exec dbo.prSetSystemSettingName @p_oldName = :oldName:, @p_newName = :newName:";
            const string PGSQL = "exec md_types.prSetSystemSettingName(p_oldName => :oldName:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "oldName", DbType.String, oldName },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(PROC_SetSystemSettingName), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// All numbering sequences, or the one of numeratorId.
        /// </summary>
        public static T CVI_GetSequences<T>(this DbSession db, int? numeratorId, Func<IDbQuery<DtoCVI_GetSequences>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSequences @p_id = :id:";
            const string PGSQL = "exec md_types.prGetSequences(p_id => :id:, cr => :pCr:);";
            // numeratorId passes through DbNull() before it is bound as Int32, so the no-id case
            // is handled by that extension rather than by the caller.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, numeratorId.DbNull() }
            };
            return executor(db.CreateQuery<DtoCVI_GetSequences>(nameof(CVI_GetSequences), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The sequence of that name, with the columns _FORMAT, _CURRVAL and _INC.
        /// </summary>
        public static T PROC_GetSequencesByName<T>(this DbSession db, string name, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSequencesByName @p_name = :name:";
            const string PGSQL = "exec md_types.prGetSequencesByName(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            // The query is untyped IDbQuery, so the executor must read the columns named in the
            // summary by name.
            return executor(db.CreateQuery(nameof(PROC_GetSequencesByName), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Returns the new sequence's id, read from the Int32 output parameter pNewId after the
        /// command runs.
        /// </summary>
        public static int CED_InsSequence(this DbSession db, string name, string format, int increment, long minValue, long maxValue, int isCycled)
        {
            // SQL Server marks pNewId with out, while PostgreSQL passes it as an ordinary named
            // argument; in both cases the entry below declares it ParameterDirection.Output with
            // no value.
            const string MSSQL = "exec dbo.prInsSequence @p_name = :name:, @p_format = :format:, @p_increment = :increment:, @p_minValue = :minValue:, @p_maxValue = :maxValue:, @p_isCycled = :isCycled:, @p_newId = :pNewId: out";
            const string PGSQL = "exec md_types.prInsSequence(p_name => :name:, p_format => :format:, p_increment => :increment:, p_minValue => :minValue:, p_maxValue => :maxValue:, p_isCycled => :isCycled:, p_newId => :pNewId:);";
            // minValue and maxValue bind as Int64 while increment binds as Int32, so a bound such
            // as 10000000000, beyond int range, reaches the procedure intact.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "format", DbType.String, format },
                { "increment", DbType.Int32, increment },
                { "minValue", DbType.Int64, minValue },
                { "maxValue", DbType.Int64, maxValue },
                { "isCycled", DbType.Int32, isCycled },
                { "pNewId", ParameterDirection.Output, DbType.Int32 }
            };
            // GetOutputParameter takes the parameter-set key, so it must stay spelled like the
            // pNewId entry above.
            return db.ExecuteCommand(nameof(CED_InsSequence), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pNewId");
        }

        /// <summary>
        /// Every field that CED_InsSequence sets is sent again together with the id, so a caller
        /// changing one field must pass the others' current values.
        /// </summary>
        public static void CED_UpdateSequence(this DbSession db, int id, string name, string format, int increment, long minValue, long maxValue, int isCycled)
        {
            const string MSSQL = "exec dbo.prUpdateSequence @p_id = :id:, @p_name = :name:, @p_format = :format:, @p_increment = :increment:, @p_minValue = :minValue:, @p_maxValue = :maxValue:, @p_isCycled = :isCycled:";
            const string PGSQL = "exec md_types.prUpdateSequence(p_id => :id:, p_name => :name:, p_format => :format:, p_increment => :increment:, p_minValue => :minValue:, p_maxValue => :maxValue:, p_isCycled => :isCycled:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "format", DbType.String, format },
                { "increment", DbType.Int32, increment },
                { "minValue", DbType.Int64, minValue },
                { "maxValue", DbType.Int64, maxValue },
                { "isCycled", DbType.Int32, isCycled }
            };
            db.ExecuteCommand(nameof(CED_UpdateSequence), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the id that CED_InsSequence returns, not the sequence name.
        /// </summary>
        public static void CED_DropSequence(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDropSequence @p_id = :id:";
            const string PGSQL = "exec md_types.prDropSequence(p_id => :id:);";
            db.ExecuteCommand(nameof(CED_DropSequence), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id } });
        }

        /// <summary>
        /// The sequence's current value goes back to its minimum.
        /// </summary>
        public static void CED_ResetSequence(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prResetSequence @p_id = :id:";
            const string PGSQL = "exec md_types.prResetSequence(p_id => :id:);";
            db.ExecuteCommand(nameof(CED_ResetSequence), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id } });
        }

        /// <summary>
        /// The sequence's next value, 0 when it has none.
        /// </summary>
        public static long PROC_GetNextNumeratorValue(this DbSession db, int id)
        {
            // pValue is declared Int64 and read back as long, matching the 64-bit bounds given to
            // CED_InsSequence.
            const string MSSQL = "exec dbo.prGetNextNumeratorValue @p_id = :id:, @p_value = :pValue: out";
            const string PGSQL = "exec md_types.prGetNextNumeratorValue(p_id => :id:, p_value => :pValue:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "pValue", ParameterDirection.Output, DbType.Int64 }
            };
            return db.ExecuteCommand(nameof(PROC_GetNextNumeratorValue), MSSQL, PGSQL, parameters).GetOutputParameter<long>("pValue");
        }

        /// <summary>
        /// Returns the Int32 output pResult produced for the given user.
        /// </summary>
        public static int CED_CreateCalendar(this DbSession db, int userId)
        {
            const string MSSQL = "exec dbo.prCreateCalendar @p_idUser = :userId:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prCreateCalendar(p_idUser => :userId:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "userId", DbType.Int32, userId },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_CreateCalendar), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CED_UpdateCalendar(this DbSession db, int calendarId, sbyte weekTable, bool useBase)
        {
            const string MSSQL = "exec dbo.prUpdateCalendar @p_idCalendar = :calendarId:, @p_weekTable = :weekTable:, @p_useBase = :useBase:";
            const string PGSQL = "exec md_types.prUpdateCalendar(p_idCalendar => :calendarId:, p_weekTable => :weekTable:, p_useBase => :useBase:);";
            // weekTable is widened from sbyte to short before binding as Int16, so -1 stays -1.
            // useBase is sent as 1 or 0 in an Int32, so true becomes 1.
            var parameters = new QueryParameters
            {
                { "calendarId", DbType.Int32, calendarId },
                { "weekTable", DbType.Int16, (short)weekTable },
                { "useBase", DbType.Int32, useBase ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_UpdateCalendar), MSSQL, PGSQL, parameters);
        }

        public static void CED_DeleteCalendar(this DbSession db, int calendarId)
        {
            const string MSSQL = "exec dbo.prDeleteCalendar @p_idCalendar = :calendarId:";
            const string PGSQL = "exec md_types.prDeleteCalendar(p_idCalendar => :calendarId:);";
            // The calendar id is the only argument; the parameter set is built inline since it
            // holds a single entry.
            db.ExecuteCommand(nameof(CED_DeleteCalendar), MSSQL, PGSQL, new QueryParameters { { "calendarId", DbType.Int32, calendarId } });
        }

        /// <summary>
        /// The user's calendar, 0 when the user has none.
        /// </summary>
        public static int CVI_GetUserCalendar(this DbSession db, int userId)
        {
            // Follows the same output pattern as CED_CreateCalendar: userId goes in, and pResult
            // comes back as an Int32.
            const string MSSQL = "exec dbo.prGetUserCalendar @p_idUser = :userId:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prGetUserCalendar(p_idUser => :userId:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "userId", DbType.Int32, userId },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_GetUserCalendar), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Returns an untyped query keyed only by calendarId, so the executor must know the row
        /// shape it reads.
        /// </summary>
        public static T CVI_GetInfoAboutCalendar<T>(this DbSession db, int calendarId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetInfoAboutCalendar @p_idCalendar = :calendarId:";
            const string PGSQL = "exec md_types.prGetInfoAboutCalendar(p_idCalendar => :calendarId:, cr => :pCr:);";
            return executor(db.CreateQuery(nameof(CVI_GetInfoAboutCalendar), MSSQL, PGSQL, new QueryParameters { { "calendarId", DbType.Int32, calendarId } }));
        }

        /// <summary>
        /// Works like CVI_GetInfoAboutCalendar, with the same single calendarId argument, but calls
        /// the log procedure.
        /// </summary>
        public static T CVI_GetCalendarLog<T>(this DbSession db, int calendarId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCalendarLog @p_idCalendar = :calendarId:";
            const string PGSQL = "exec md_types.prGetCalendarLog(p_idCalendar => :calendarId:, cr => :pCr:);";
            return executor(db.CreateQuery(nameof(CVI_GetCalendarLog), MSSQL, PGSQL, new QueryParameters { { "calendarId", DbType.Int32, calendarId } }));
        }

        public static int CED_InsExceptionDay(this DbSession db, int calendarId, int day, int month, int year, int isWorking)
        {
            // Day, month and year go in as three separate Int32 values rather than one date, for
            // example 3 and 7 for day 3 of month 7; this method passes them on unchecked.
            const string MSSQL = "exec dbo.prInsExceptionDay @p_idCalendar = :calendarId:, @p_day = :day:, @p_month = :month:, @p_year = :year:, @p_isWorking = :isWorking:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prInsExceptionDay(p_idCalendar => :calendarId:, p_day => :day:, p_month => :month:, p_year => :year:, p_isWorking => :isWorking:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "calendarId", DbType.Int32, calendarId },
                { "day", DbType.Int32, day },
                { "month", DbType.Int32, month },
                { "year", DbType.Int32, year },
                { "isWorking", DbType.Int32, isWorking },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // pResult is read after the command runs and returned as the method's int result.
            return db.ExecuteCommand(nameof(CED_InsExceptionDay), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes the exception's own id, not the calendar's, plus new isWorking and year values;
        /// day and month are not sent here.
        /// </summary>
        public static void CED_UpdExceptionDay(this DbSession db, int exceptionId, int isWorking, int year)
        {
            const string MSSQL = "exec dbo.prUpdExceptionDay @p_idException = :exceptionId:, @p_isWorking = :isWorking:, @p_year = :year:";
            const string PGSQL = "exec md_types.prUpdExceptionDay(p_idException => :exceptionId:, p_isWorking => :isWorking:, p_year => :year:);";
            var parameters = new QueryParameters
            {
                { "exceptionId", DbType.Int32, exceptionId },
                { "isWorking", DbType.Int32, isWorking },
                { "year", DbType.Int32, year }
            };
            db.ExecuteCommand(nameof(CED_UpdExceptionDay), MSSQL, PGSQL, parameters);
        }

        public static void CED_DeleteExceptionDay(this DbSession db, int exceptionId)
        {
            const string MSSQL = "exec dbo.prDeleteExceptionDay @p_idException = :exceptionId:";
            const string PGSQL = "exec md_types.prDeleteExceptionDay(p_idException => :exceptionId:);";
            db.ExecuteCommand(nameof(CED_DeleteExceptionDay), MSSQL, PGSQL, new QueryParameters { { "exceptionId", DbType.Int32, exceptionId } });
        }

        /// <summary>
        /// The calendar id selects whose exception days are listed, while CED_UpdExceptionDay and
        /// CED_DeleteExceptionDay take an exception id instead.
        /// </summary>
        public static T CVI_GetExceptionList<T>(this DbSession db, int calendarId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetExceptionList @p_idCalendar = :calendarId:";
            const string PGSQL = "exec md_types.prGetExceptionList(p_idCalendar => :calendarId:, cr => :pCr:);";
            return executor(db.CreateQuery(nameof(CVI_GetExceptionList), MSSQL, PGSQL, new QueryParameters { { "calendarId", DbType.Int32, calendarId } }));
        }
    }
}
