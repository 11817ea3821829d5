using System.Data;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Преобразователь результата запроса
    /// </summary>
    internal interface IQueryResultConverter
    {
        /// <summary>
        /// Takes a raw query result table and returns a converted table.
        /// </summary>
        DataTable ConvertTable(DataTable queryResult);
    }
}
