namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Описания элементов дерева типовых процессов (WorkFlow/TBPSystem). </summary>
   internal partial class RouteItemsSystem
   {
      /// <summary> Описание типового процесса (itemType 1) или группы (0). </summary>
      public void UpdTBPStructItemDescription( int itemId, int itemType, string description ) =>
         DbLoodsmanSession.WFV_UpdTBPStructItemDescription( db, itemId, itemType, description );
   }
}
