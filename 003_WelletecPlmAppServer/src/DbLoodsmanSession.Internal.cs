/*
 * Asks the database, through one stored procedure with a SQL Server and a PostgreSQL form, for the
 * highest counter the key-attribute mask has reached, returned as an output parameter.
 */
namespace Welletec.Plm.AppServer
{
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary> Wrappers of MainSystem/InternalSystem (Database/versions_keycounter.sql). </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The current counter of the mask's {Counter} among the products of the types; -1 if none. </summary>
      public static int PROC_GetKeyAttrCurrentCounter(this DbSession db, string typeNames, string keyAttrMask, string order)
      {
         // Both statements pass the same three inputs; the counter comes back only through the out
         // parameter pResult, not as a result set.
         const string MSSQL = "exec dbo.prGetKeyAttrCurrentCounter @p_stTypeNames = :types:, @p_stKeyAttrMask = :mask:, @p_stOrder = :order:, @p_inCounter = :pResult: out";
         const string PGSQL = "exec dt_objects.prGetKeyAttrCurrentCounter(p_stTypeNames => :types:, p_stKeyAttrMask => :mask:, p_stOrder => :order:, p_inCounter => :pResult:);";
         var parameters = new QueryParameters
         {
            { "types", DbType.String, typeNames },
            { "mask", DbType.String, keyAttrMask },
            { "order", DbType.String, order },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The output parameter is read after the command has run, so the method returns a plain
         // int rather than taking an executor.
         return db.ExecuteCommand(nameof(PROC_GetKeyAttrCurrentCounter), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }
   }
}
