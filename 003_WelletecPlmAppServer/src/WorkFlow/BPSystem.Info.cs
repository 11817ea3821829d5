using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Сведения о бизнес-процессах. </summary>
   internal partial class BPSystem
   {
      /// <summary> Одна строка процесса (DtoWFV_GetBPInfo): владелец, блокировка, объект процесса. </summary>
      public TableResult GetInfoAboutRoute( int inID_Route ) =>
         DbLoodsmanSession.WFV_GetBPInfo<TableResult>( db, inID_Route, MethodResult );
   }
}
