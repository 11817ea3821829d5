/*
 * Checks that a `DataTable` packed by `MidasDatasetPacker` into a `TableResult` reads back both as
 * DTOs and as a `DataTable`. It also checks that `ReadToEnumerable` on a plain `DataTable` fills a
 * byte-array property.
 */
using System.Data;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.DataPacket;
using Xunit;

namespace Welletec.Plm.Tests.WebApiShared;

public class TableResultTests
{
   [Fact]
   public void PackedTableReadsBackAsDtosAndAsTable()
   {
      var table = new DataTable();
      table.Columns.Add("_ID", typeof(int));
      table.Columns.Add("_NAME", typeof(string));
      table.Columns.Add("_ATTRTYPE", typeof(int));
      table.Columns.Add("_ACCESSLEVEL", typeof(int));
      table.Columns.Add("_SYSTEM", typeof(int));
      table.Rows.Add(7, "Масса", (int)AttributeTypes.RealNumber, 2, 0);
      table.Rows.Add(8, null, (int)AttributeTypes.Date, 1, 1);
      // Strings are packed as Unicode so that the Cyrillic name survives the round trip.
      var result = new TableResult(MidasDatasetPacker.Pack(new DataTableReader(table), isUnicodeStrings: true));

      var rows = result.ReadToEnumerable<GetExistsAttributesOutputDto>().ToList();
      Assert.Equal(2, rows.Count);
      // Each underscored upper-case column (`_ID`, `_NAME`, `_ATTRTYPE`, `_ACCESSLEVEL`) fills the
      // DTO property of the matching name, and the int column becomes the `AttributeTypes` enum.
      Assert.Equal((7, "Масса", AttributeTypes.RealNumber, 2), (rows[0].Id, rows[0].Name, rows[0].AttrType, rows[0].AccessLevel));
      // A null name stays null in the DTO.
      Assert.Equal((8, null, AttributeTypes.Date, 1), (rows[1].Id, rows[1].Name, rows[1].AttrType, rows[1].System));

      var back = result.ToDataTable();
      // Column names and their order come back as they were packed.
      Assert.Equal(["_ID", "_NAME", "_ATTRTYPE", "_ACCESSLEVEL", "_SYSTEM"], back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
      Assert.Equal("Масса", back.Rows[0]["_NAME"]);
      // The null name comes back in the table as `DBNull.Value`.
      Assert.Equal(DBNull.Value, back.Rows[1]["_NAME"]);
   }

   [Fact]
   public void FileContentReadsBackAsItsBytes()
   {
      var table = new DataTable();
      table.Columns.Add("_FILEDATA", typeof(byte[]));
      table.Rows.Add(new byte[] { 0, 1, 254 });

      // `_FILEDATA` fills `fileData` with the same three bytes, including 0 and 254.
      Assert.Equal([0, 1, 254], Assert.Single(table.ReadToEnumerable<FileDataDto>()).fileData);
   }
}
