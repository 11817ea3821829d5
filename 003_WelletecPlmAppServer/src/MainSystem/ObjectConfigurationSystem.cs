/*
 * Each configuration operation is one call to a DbLoodsmanSession CONF_ procedure on the inherited
 * db, and the class keeps no state. Reads return TableResult through MethodResult, and creating
 * calls return the procedure's result boxed as object. The short overloads (NewChangeGroup,
 * UpChangeGroup, NewChangeVariant) fill defaults and share a procedure with their "2"
 * counterparts. Variant and configuration id lists pass through as strings, unparsed here.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The configurations of versions: a design object's change groups and their variants, whose members are links of
   /// its composition; the session user's current configuration (a set of variants: a link of variants is in the
   /// composition only when one of them is current) and the named configurations a version keeps.
   /// </summary>
   internal class ObjectConfigurationSystem : ServiceComponentBase, IObjectConfigurationContract
   {
      /// <summary>
      /// The provider goes to ServiceComponentBase, which supplies the db that every member passes
      /// on.
      /// </summary>
      public ObjectConfigurationSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public TableResult GetCurrentConfig( int inParams ) => DbLoodsmanSession.CONF_GetCurrentConfig<TableResult>( db, inParams, MethodResult );

      public TableResult GetCurrentConfigObjects( int inParams ) =>
         DbLoodsmanSession.CONF_GetCurrentConfigObjects<TableResult>( db, inParams, MethodResult );

      /// <summary>
      /// stVariants reaches the procedure as a raw string, with no parsing or checking here.
      /// </summary>
      public void SetCurrentConfig( string stVariants ) => DbLoodsmanSession.CONF_SetCurrentConfig( db, stVariants );

      public void ClearCurrentConfig() => DbLoodsmanSession.CONF_ClearCurrentConfig( db );

      public void DelConfigVariant( int inIdItem, int inParams ) => DbLoodsmanSession.CONF_DelConfigVariant( db, inIdItem, inParams );

      /// <summary>
      /// Switches use of the current configuration on or off; IsUseCurrentConfig reads the setting
      /// back.
      /// </summary>
      public void UseCurrentConfig( bool boUseCurrConfig ) => DbLoodsmanSession.CONF_UseCurrentConfig( db, boUseCurrConfig );

      /// <summary>
      /// The procedure's numeric answer becomes a bool: any non-zero value is true, 0 is false. The
      /// bool is returned boxed as object.
      /// </summary>
      public object IsUseCurrentConfig => DbLoodsmanSession.CONF_IsUseCurrentConfig( db ) != 0;

      public TableResult GetObjectsForChangeGroup( int inIdChangeGroup ) =>
         DbLoodsmanSession.CONF_GetObjectsForChangeGroup<TableResult>( db, inIdChangeGroup, MethodResult );

      /// <summary>
      /// boIsBasic is passed through with the version and group ids; DropChangeGroupForObj takes no
      /// such flag.
      /// </summary>
      public void SetChangeGroupForObj( int inIdVersion, int inIdChangeGroup, bool boIsBasic ) =>
         DbLoodsmanSession.CONF_SetChangeGroupForObj( db, inIdVersion, inIdChangeGroup, boIsBasic );

      public void DropChangeGroupForObj( int inIdVersion, int inIdChangeGroup ) =>
         DbLoodsmanSession.CONF_DropChangeGroupForObj( db, inIdVersion, inIdChangeGroup );

      public TableResult GetVariantsForLink( int inIdLink ) => DbLoodsmanSession.CONF_GetVariantsForLink<TableResult>( db, inIdLink, MethodResult );

      public TableResult GetObjectsForVariants( string stIdVariants ) =>
         DbLoodsmanSession.CONF_GetObjectsForVariants<TableResult>( db, stIdVariants, MethodResult );

      public TableResult GetObjectConfigList( int inIdVersion ) =>
         DbLoodsmanSession.CONF_GetObjectConfigList<TableResult>( db, inIdVersion, MethodResult );

      /// <summary>
      /// Returns the procedure's result unchanged, typed as object rather than int.
      /// </summary>
      public object CreateObjectConfig( int inIdVersion, string stConfigName, string stIdVariants ) =>
         DbLoodsmanSession.CONF_CreateObjectConfig( db, inIdVersion, stConfigName, stIdVariants );

      public void DropObjectConfig( int inIdConfig ) => DbLoodsmanSession.CONF_DropObjectConfig( db, inIdConfig );

      public void RenameObjectConfig( int inIdConfig, string stNewConfigName ) =>
         DbLoodsmanSession.CONF_RenameObjectConfig( db, inIdConfig, stNewConfigName );

      public TableResult GetObjectConfig( int inIdConfig ) => DbLoodsmanSession.CONF_GetObjectConfig<TableResult>( db, inIdConfig, MethodResult );

      /// <summary>
      /// Copies a named configuration into the current one; CurrentConfigToObjectConfig copies in
      /// the other direction.
      /// </summary>
      public void ObjectConfigToCurrentConfig( int inIdConfig ) => DbLoodsmanSession.CONF_ObjectConfigToCurrentConfig( db, inIdConfig );

      public void CurrentConfigToObjectConfig( int inIdConfig ) => DbLoodsmanSession.CONF_CurrentConfigToObjectConfig( db, inIdConfig );

      public TableResult GetConfigurableObjects( int inIdVersion, int inLevel ) =>
         DbLoodsmanSession.CONF_GetConfigurableObjects<TableResult>( db, inIdVersion, inLevel, MethodResult );

      /// <summary>
      /// The full form; the group name and type go to CONF_NewChangeGroup as given.
      /// </summary>
      public object NewChangeGroup2( int inIdVersion, string stChangeGroupName, int inGroupType ) =>
         DbLoodsmanSession.CONF_NewChangeGroup( db, inIdVersion, stChangeGroupName, inGroupType );

      /// <summary>
      /// Creates a group with a null name and group type 0 through the same procedure as
      /// NewChangeGroup2.
      /// </summary>
      public object NewChangeGroup( int inIdVersion ) => DbLoodsmanSession.CONF_NewChangeGroup( db, inIdVersion, null, 0 );

      /// <summary>
      /// Passes the new group type explicitly, whereas UpChangeGroup passes null for it.
      /// </summary>
      public void UpChangeGroup2( int inIdChangeGroup, string stNewName, int inGroupType, bool boDel ) =>
         DbLoodsmanSession.CONF_UpChangeGroup( db, inIdChangeGroup, stNewName, inGroupType, boDel );

      /// <summary> The group keeps its type. </summary>
      public void UpChangeGroup( int inIdChangeGroup, string stNewName, bool boDel ) =>
         DbLoodsmanSession.CONF_UpChangeGroup( db, inIdChangeGroup, stNewName, null, boDel );

      /// <summary>
      /// The full form; the name, the first variant's link and the basic flag go through as given.
      /// </summary>
      public object NewChangeVariant2( int inIdChangeGroup, string stChangeVariantName, int inIdLinkFirstVariant, bool boIsBasic ) =>
         DbLoodsmanSession.CONF_NewChangeVariant( db, inIdChangeGroup, stChangeVariantName, inIdLinkFirstVariant, boIsBasic );

      /// <summary>
      /// Creates a variant with a null name and boIsBasic false through the same procedure as
      /// NewChangeVariant2.
      /// </summary>
      public object NewChangeVariant( int inIdChangeGroup, int inIdLinkFirstVariant ) =>
         DbLoodsmanSession.CONF_NewChangeVariant( db, inIdChangeGroup, null, inIdLinkFirstVariant, false );

      /// <summary>
      /// Same behaviour as UpChangeVariant, to which it forwards every argument in order.
      /// </summary>
      public void UpChangeVariant2( int inIdChangeVariant, string stNewName, bool boIsBasic, bool boDel ) =>
         UpChangeVariant( inIdChangeVariant, stNewName, boIsBasic, boDel );

      public void UpChangeVariant( int inIdChangeVariant, string stNewName, bool boIsBasic, bool boDel ) =>
         DbLoodsmanSession.CONF_UpChangeVariant( db, inIdChangeVariant, stNewName, boIsBasic, boDel );

      /// <summary>
      /// Adds the link as a member of the variant; CutMemberFromChangeVariant takes the same pair
      /// of ids and removes it.
      /// </summary>
      public void AddMemberToChangeVariant( int inIdChangeVariant, int inIdLink ) =>
         DbLoodsmanSession.CONF_AddMemberToChangeVariant( db, inIdChangeVariant, inIdLink );

      public void CutMemberFromChangeVariant( int inIdChangeVariant, int inIdLink ) =>
         DbLoodsmanSession.CONF_CutMemberFromChangeVariant( db, inIdChangeVariant, inIdLink );

      public TableResult GetChangeVariants( int inIdChangeGroup ) =>
         DbLoodsmanSession.CONF_GetChangeVariants<TableResult>( db, inIdChangeGroup, MethodResult );
   }
}
