using System;
using System.Collections;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Документы, переменные и значения атрибутов бизнес-процесса. </summary>
   internal partial class BPSystem
   {
      /// <summary> Прикрепляет версию к процессу (inIdPar — папка, из которой она взята); несуществующая — ошибка. </summary>
      public void AddBPDocument( int inIdRoute, int inIdDoc, int inIdPar )
      {
         var attached = DbLoodsmanSession.WFV_AddBPDocuments( db, inIdRoute, ConvertEx.ToBigEndian( [inIdDoc, inIdPar] ),
            q => q.ExecuteReader( r => r.Read() && r.GetInt32( r.GetOrdinal( "_ERRCODE" ) ) == 0 ) );
         if ( !attached )
            Error.ThrowObjNotExists( inIdDoc );
      }

      /// <summary> docs — пары {версия, папка или null}; строка итога на каждую (_ERRCODE 0 или 1 — версии нет). </summary>
      public TableResult AddBPDocuments( int inIdRoute, object[] docs )
      {
         var ids = ( docs ?? [] ).Cast<IList>()
            .SelectMany( d => new[] { Convert.ToInt32( d[0] ), d.Count > 1 && d[1] != null ? Convert.ToInt32( d[1] ) : 0 } ).ToArray();
         return DbLoodsmanSession.WFV_AddBPDocuments<TableResult>( db, inIdRoute, ConvertEx.ToBigEndian( ids ), MethodResult );
      }

      public void DelBPDocument( int inIdRoute, int inIdDoc ) => DbLoodsmanSession.WFV_DelBPDocument( db, inIdRoute, inIdDoc );

      public TableResult GetAttachDocumentListIntoProcess( int inID_Route ) =>
         DbLoodsmanSession.WFV_GetAttachDocListIntoBP<TableResult>( db, inID_Route, MethodResult );

      /// <summary> Главный объект процесса, прикреплённые к нему и к его этапам (inStageID &gt; 0 — к этому этапу); stAtrIDs не читается. </summary>
      public TableResult GetBPAttachedObjects( int inIdBP, int inStageID, string stAtrIDs = null ) =>
         DbLoodsmanSession.WFV_GetBPAttachedObjects<TableResult>( db, ConvertEx.ToBigEndian( [inIdBP] ), inStageID, MethodResult );

      public TableResult GetBPAttachedObjects2( int[] bpIds ) =>
         DbLoodsmanSession.WFV_GetBPAttachedObjects<TableResult>( db, ConvertEx.ToBigEndian( bpIds ?? [] ), 0, MethodResult );

      /// <summary> Прикреплённые к процессу и его этапам версии, которых больше нет в базе. </summary>
      public int GetInvisibleAttachedObjToProcess( int bpId ) => DbLoodsmanSession.WFV_GetInvisibleAttachedObjToProcess( db, bpId );

      /// <summary> Пустое значение удаляет переменную. </summary>
      public void SetVariable( int inID_Route, string stName, object stValue, bool ReadOnlyForChild ) =>
         DbLoodsmanSession.WFV_SetVariable( db, inID_Route, stName, Convert.ToString( stValue ), ReadOnlyForChild );

      /// <summary> Значение переменной процесса; null, если её нет. </summary>
      public object GetVariable( int inID_Route, string stName ) => DbLoodsmanSession.WFV_GetVariable( db, inID_Route, 0, stName );

      public TableResult GetBPVariables( int[] routeIds ) =>
         DbLoodsmanSession.WFV_GetBPVariables<TableResult>( db, ConvertEx.ToBigEndian( routeIds ?? [] ), MethodResult );

      /// <summary> Сколько предков (родительских процессов вверх по цепочке) у процесса. </summary>
      public object GetParentCount( int inIdRoute ) => DbLoodsmanSession.WFV_GetParentCount( db, inIdRoute );

      /// <summary> Переменная предка уровня inParLevel (1 — родитель); null, если её нет. </summary>
      public object GetParentVar( int inIdRoute, int inParLevel, string stVarName ) =>
         DbLoodsmanSession.WFV_GetVariable( db, inIdRoute, inParLevel, stVarName );

      /// <summary> Переменная, которую предок держит только для чтения дочерними, не меняется. </summary>
      public void SetParentVar( int inIdRoute, int inParLevel, string stVarName, string stVarValue ) =>
         DbLoodsmanSession.WFV_SetParentVar( db, inIdRoute, inParLevel, stVarName, stVarValue );

      /// <summary> null удаляет blob процесса. </summary>
      public void SetBPBlobVariable( int bpId, byte[] value ) => DbLoodsmanSession.WFV_SetBPBlobVariable( db, bpId, value );

      /// <summary> Без строк, когда blob у процесса нет. </summary>
      public TableResult GetBPBlobVariable( int bpId ) => DbLoodsmanSession.WFV_GetBPBlobVariable<TableResult>( db, bpId, MethodResult );

      /// <summary> checkAccess 1: процесс, заблокированный другим пользователем, не меняется. </summary>
      public void SetBProcAttrValue( int bpId, string attrName, string attrValue, int checkAccess ) =>
         DbLoodsmanSession.WFV_SetBProcAttrValue( db, bpId, attrName, attrValue, checkAccess );

      public void DelBProcAttrValue( int bpId, string attrName, int checkAccess ) => SetBProcAttrValue( bpId, attrName, null, checkAccess );

      public TableResult GetBProcAttrValues( int bpId ) => GetBProcsAttrValues( [bpId], null );

      /// <summary> Без attrIds — все атрибуты. </summary>
      public TableResult GetBProcsAttrValues( int[] bpIds, int[] attrIds ) =>
         DbLoodsmanSession.WFV_GetBProcsAttrValues<TableResult>( db, ConvertEx.ToBigEndian( bpIds ?? [] ), ConvertEx.ToBigEndian( attrIds ?? [] ), MethodResult );
   }
}
