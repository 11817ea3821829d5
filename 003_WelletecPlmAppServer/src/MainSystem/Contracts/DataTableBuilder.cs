using System;
using System.Data;

namespace Welletec.Plm.AppServer.MainSystem.Contracts
{
   /// <summary>
   /// An empty table of the columns the build step names, in order; it stands wherever a DataTable is taken.
   /// </summary>
   internal sealed class DataTableBuilder
   {
      private readonly DataTable _table = new DataTable();

      public DataTableBuilder(Action<DataTableBuilder> build)
      {
         build(this);
      }

      public DataTableBuilder Integer(string name) => Column(name, typeof(int));

      public DataTableBuilder String(string name) => Column(name, typeof(string));

      public DataTableBuilder Short(string name) => Column(name, typeof(short));

      public static implicit operator DataTable(DataTableBuilder builder) => builder._table;

      private DataTableBuilder Column(string name, Type type)
      {
         _table.Columns.Add(name, type);
         return this;
      }
   }
}
