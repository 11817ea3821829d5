/*
 * Reads a TableResult whose Value holds data-packet bytes, either into typed objects via DbMapper
 * or into a DataTable.
 */
using System.Data;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

public static class TableResultExtensions
{
    public static IEnumerable<T> ReadToEnumerable<T>(this TableResult result) where T : class
    {
        IEnumerable<T> values = [];

        // Value is cast to byte[]; any other type throws InvalidCastException.
        using (var reader = new DataPacketReader((byte[])result.Value))
            values = DbMapper.MapToEnumerable<T>(reader);

        return values;
    }

    public static DataTable ToDataTable(this TableResult tableResult)
    {
        var dt = new DataTable();
        using (var reader = new DataPacketReader((byte[])tableResult.Value))
        {
            // Load reads all rows before the reader is disposed, so the table is complete when
            // returned.
            dt.Load(reader);
        }

        return dt;
    }
}
