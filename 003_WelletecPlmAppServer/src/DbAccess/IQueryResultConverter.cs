using System.Data;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Преобразование результата работы хранимой процедуры
    /// </summary>
    internal interface IQueryResultConverter
    {
        /// <summary>
        /// Преобразование
        /// </summary>
        /// <param name="queryResult">Таблица результата работы хранимой процедуры</param>
        /// <returns>Преобразованная таблица результата работы хранимой процедуры</returns>
        DataTable ConvertTable(DataTable queryResult);
    }
}
