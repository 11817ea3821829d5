/*
 * Reads the byte array in a TableResult's Value through DataPacketReader, either mapping rows onto
 * T or loading them into a DataTable. Value is cast directly to byte[], so any other type throws
 * InvalidCastException.
 */
using System.Data;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

public static class TableResultExtensions
{
    /// <summary>
    /// Заполняет коллекцию данных на основе пакета TableResult
    /// </summary>
    /// <param name="result">Пакет TableResult</param>
    /// <typeparam name="T">Тип выходной коллекции данных</typeparam>
    /// <returns>Коллекция данных</returns>
    public static IEnumerable<T> ReadToEnumerable<T>(this TableResult result)
        where T : class
    {
        IEnumerable<T> tableData = Enumerable.Empty<T>();

        using (var reader = new DataPacketReader((byte[])result.Value))
        {
            tableData = reader.MapToEnumerable<T>();
        }

        return tableData;
    }
    
    public static DataTable ToDataTable(this TableResult tableResult)
    {
        var dataTable = new DataTable();

        using (var reader = new DataPacketReader((byte[])tableResult.Value))
        {
            // DataTable.Load reads the reader to its end inside the using block, so the table is
            // complete before the reader is disposed.
            dataTable.Load(reader);
        }

        return dataTable;
    }
}
