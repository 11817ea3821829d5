using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using static Welletec.Plm.AppServer.Common.ConvertEx;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Параметры просмотра.
/// </summary>
internal class ViewParamsSystem : ServiceComponentBase, IViewParamsContract
{
	/// <summary>
	/// Параметры просмотра.
	/// </summary>
	public ViewParamsSystem( DbSessionProvider dbSessionProvider )
		: base( dbSessionProvider )
	{
	}

	/// <inheritdoc/>
	public TableResult GetAllViewParams() =>
		DbLoodsmanSession.GetAllViewParams<TableResult>( db, MethodResult );

	/// <inheritdoc/>
	public TableResult GetViewParams( string name ) =>
		DbLoodsmanSession.GetViewParams<TableResult>( db, name, MethodResultLongColumns( "_BODY" ) );

	/// <inheritdoc/>
	public int NewViewParams( string name, object body ) =>
		DbLoodsmanSession.NewViewParams( db, name, CheckStringParameter( body, nameof( body ) ) );

	/// <inheritdoc/>
	public void DelViewParams( string stName ) =>
		DbLoodsmanSession.DelViewParams( db, stName );

	/// <inheritdoc/>
	public void RenameViewParams( string name, string newName ) =>
		DbLoodsmanSession.RenameViewParams( db, name, newName );

	/// <inheritdoc/>
	public void SetViewParamsBody( string name, string newBody ) =>
		DbLoodsmanSession.SetViewParamsBody( db, name, newBody );

	/// <inheritdoc/>
	public TableResult GetTypeViewParams( string typeName ) =>
		DbLoodsmanSession.GetTypeViewParams<TableResult>( db, typeName, MethodResult );

	/// <inheritdoc/>
	public TableResult GetTypesViewParams( string typeIds ) =>
		DbLoodsmanSession.GetTypesViewParams<TableResult>( db, typeIds, MethodResult );

	/// <inheritdoc/>
	public TableResult GetViewParamsTypes( string paramsName ) =>
		DbLoodsmanSession.GetViewParamsTypes<TableResult>( db, paramsName, MethodResult );

	/// <inheritdoc/>
	public int AddTypeViewParams( string typeName, string paramsName ) =>
		DbLoodsmanSession.AddTypeViewParams( db, typeName, paramsName );

	/// <inheritdoc/>
	public void DelTypeViewParams( string typeName, string paramsName ) =>
		DbLoodsmanSession.DelTypeViewParams( db, typeName, paramsName );

	/// <inheritdoc/>
	public TableResult GetTypeViewParamsGroups( string typeName, string paramsName ) =>
		DbLoodsmanSession.GetTypeViewParamsGroups<TableResult>( db, typeName, paramsName, MethodResult );

	/// <inheritdoc/>
	public void SetTypeViewParamsAccess( string typeName, string paramsName, string groupName, bool isAccessible ) =>
		DbLoodsmanSession.SetTypeViewParamsAccess( db, typeName, paramsName, groupName, isAccessible );
}
