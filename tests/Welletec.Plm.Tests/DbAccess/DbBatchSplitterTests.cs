/*
 * Checks that MsSql scripts are split only at lines holding nothing but GO.
 */
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using Xunit;

namespace Welletec.Plm.Tests.DbAccess;

public class DbBatchSplitterTests
{
   [Fact]
   public void Sql_script_is_split_at_go_lines_only()
   {
      // go inside comments, strings and brackets stays; padded lowercase go lines split, and the
      // batches come back trimmed.
      var script = "select 1 -- go\nGO\n/* GO */ select 'GO\ngo', [go] \n  go  \nselect 3\ngo";

      var batches = DbBatchSplitter.Split(DbServerType.MsSql, script);

      Assert.Equal(new[] { "select 1 -- go", "/* GO */ select 'GO\ngo', [go]", "select 3" }, batches);
   }
}
