/*
 * Business-process attributes are created, changed, deleted and listed by handing each call
 * straight to a DbLoodsmanSession WFV_ procedure on the component's db. Create returns the new
 * attribute's id as an int. The list read flags the _LIST column as long when it builds the method
 * result, so a long selection list is carried in full.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Атрибуты бизнес-процессов: их определения (имя, тип, список выбора), как TaskAttributeMetaDataSystem
/// хранит атрибуты заданий.
/// </summary>
internal class BProcAttributeMetaDataSystem : ServiceComponentBase, IBProcAttributeMetaDataContract
{
   /// <summary>
   /// The session provider is the only dependency. It goes to the base component, which the
   /// methods' db calls rely on.
   /// </summary>
   public BProcAttributeMetaDataSystem( DbSessionProvider dbSessionProvider )
      : base( dbSessionProvider )
   {
   }

   /// <inheritdoc/>
   public int NewBProcAttribute( string name, int attrType, string list, bool onlyListItems ) =>
      DbLoodsmanSession.WFV_NewBProcAttribute( db, name, attrType, list, onlyListItems );

   /// <inheritdoc/>
   public void UpdateBProcAttribute( int id, string name, int attrType, string list, bool onlyListItems ) =>
      DbLoodsmanSession.WFV_UpdateBProcAttribute( db, id, name, attrType, list, onlyListItems );

   /// <inheritdoc/>
   public void DeleteBProcAttribute( int id ) =>
      DbLoodsmanSession.WFV_DeleteBProcAttribute( db, id );

   /// <inheritdoc/>
   public TableResult GetBProcAttributes() =>
      DbLoodsmanSession.WFV_GetBProcAttributes<TableResult>( db, MethodResultLongColumns( "_LIST" ) );
}
