using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Units;
using Welletec.Plm.AppServer.SSO.DomainModel.Users;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.Options;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer.AccessSSOSystems;

/// <summary>
/// Проверка в Сервере приложений при синхронизации ОСА.
/// </summary>
public class AccessSSOPostSystem : IAccessSSOPost
{
	private readonly UnitOfWork _unitOfWork;

	/// <summary>
	/// Проверка в Сервере приложений при синхронизации ОСА.
	/// </summary>
	/// <param name="unitOfWork"></param>
	public AccessSSOPostSystem( UnitOfWork unitOfWork )
	{
		_unitOfWork = unitOfWork;
	}

	/// <summary>
	/// Проверить блокировку изменения должности в Сервере приложений при синхронизации ОСА по Id. 
	/// Разрешить возможно только для создания подразделения и редактирования свойств подразделения не синхронизируемых с ОСА.
	/// </summary>
	/// <param name="id">Идентификатор должности.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByPost( Int32 id )
	{
		// A missing post fails the check, so an unknown id blocks the change as well as a
		// synchronised one.
		var post = _unitOfWork.Posts.FirstOrDefault( x => x.Id == id );
		if ( post == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Должность с {nameof( post.Id )} = {id} не существует" );
		}

		// Any SSO GUID marks the post as synchronised; the GUID value itself is not checked. Only
		// posts without one pass.
		if ( post.SSOGuid.HasValue )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Должность с {nameof( post.Id )} = {id} синхронизирована с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}
}

/// <summary>
/// Проверка в Сервере приложений при синхронизации ОСА.
/// </summary>
public class AccessSSORoleSystem : IAccessSSORole
{
	private readonly UnitOfWork _unitOfWork;

	/// <summary>
	/// Проверка в Сервере приложений при синхронизации ОСА.
	/// </summary>
	/// <param name="unitOfWork"></param>
	public AccessSSORoleSystem( UnitOfWork unitOfWork )
	{
		_unitOfWork = unitOfWork;
	}

	/// <summary>
	/// Проверить блокировку изменения роли в Сервере приложений при синхронизации ОСА по Id.
	/// </summary>
	/// <param name="id">Идентификатор роли.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByRole( Int32 id )
	{
		var role = _unitOfWork.Roles.FirstOrDefault( x => x.Id == id );
		if ( role == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Роль с {nameof( role.Id )} = {id} не существует" );
		}

		if ( role.SSOGuid.HasValue )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Роль с {nameof( role.Id )} = {id} синхронизирована с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}

	/// <summary>
	/// Проверить блокировку изменения роли в Сервере приложений при синхронизации ОСА по имени роли.
	/// </summary>
	/// <param name="name">Имя роли.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByRole( String name )
	{
		// If several roles share a name, only the first one found is checked.
		var role = _unitOfWork.Roles.FirstOrDefault( x => x.Name == name );
		if ( role == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Роль с {nameof( role.Name )} = {name} не существует" );
		}

		if ( role.SSOGuid.HasValue )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Роль с {nameof( role.Name )} = {name} синхронизирована с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}
}

/// <summary>
/// Проверка в Сервере приложений при синхронизации ОСА.
/// </summary>
public class AccessSSOUnitSystem : IAccessSSOUnit
{
	private readonly UnitOfWork _unitOfWork;

	/// <summary>
	/// Проверка в Сервере приложений при синхронизации ОСА.
	/// </summary>
	/// <param name="unitOfWork"></param>
	public AccessSSOUnitSystem( UnitOfWork unitOfWork )
	{
		_unitOfWork = unitOfWork;
	}

	/// <summary>
	/// Проверить блокировку добавления, изменения и удаления подразделения в Сервере приложений при синхронизации ОСА.
	/// Разрешить возможно только для создания подразделения и редактирования свойств подразделения не синхронизируемых с ОСА.
	/// </summary>
	/// <param name="id">Идентификатор подразделения.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByUnit( Int32 id )
	{
		var unit = _unitOfWork.Units.FirstOrDefault( x => x.Id == id );
		if ( unit == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Подразделение с {nameof( unit.Id )} = {id} не существует" );
		}

		if ( unit.SSOGuid.HasValue )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Подразделение с {nameof( unit.Id )} = {id} синхронизировано с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}

	/// <summary>
	/// Проверить блокировку добавления, изменения и удаления подразделения в Сервере приложений при синхронизации ОСА,
	/// по идентификатору родительского подразделения.
	/// </summary>
	/// <param name="id">Идентификатор родительского подразделения.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByParentUnit( Int32 id )
	{
		// Same test as CheckDoNotSyncSSOByUnit; only the message names the unit as the parent.
		var unit = _unitOfWork.Units.FirstOrDefault( x => x.Id == id );
		if ( unit == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Родительское подразделение с {nameof( unit.Id )} = {id} не существует" );
		}

		if ( unit.SSOGuid.HasValue )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Родительское подразделение с {nameof( unit.Id )} = {id} синхронизировано с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}
}

/// <summary>
/// Проверка в Сервере приложений при синхронизации ОСА.
/// </summary>
public class AccessSSOUserSystem : IAccessSSOUser
{
	private readonly UnitOfWork _unitOfWork;

	/// <summary>
	/// Проверка в Сервере приложений при синхронизации ОСА.
	/// </summary>
	/// <param name="unitOfWork"></param>
	public AccessSSOUserSystem( UnitOfWork unitOfWork )
	{
		_unitOfWork = unitOfWork;
	}

	/// <summary>
	/// Проверить блокировку добавления, изменения и удаления пользователя в Сервере приложений при синхронизации ОСА.
	/// Разрешить возможно только для создания подразделения и редактирования свойств пользователя не синхронизируемых с ОСА.
	/// </summary>
	/// <param name="id">Идентификатор пользователя.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByUser( Int32 id )
	{
		var user = _unitOfWork.Users.FirstOrDefault( x => x.Id == id );
		if ( user == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Пользователь с {nameof( user.Id )} = {id} не существует" );
		}

		// Any non-null SSO GUID marks the user as synchronised; a missing user fails as well.
		if ( user.SSOGuid != null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Пользователь с {nameof( user.Id )} = {id} синхронизирован с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}

	/// <summary>
	/// Проверить блокировку добавления и изменения пользователя в Сервере приложений при синхронизации ОСА.
	/// Разрешить возможно только для создания подразделения и редактирования свойств пользователя не синхронизируемых с ОСА.
	/// </summary>
	/// <param name="login">Логин пользователя.</param>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByUser( String login )
	{
		// If several users matched the login, only the first one found is checked.
		var user = _unitOfWork.Users.FirstOrDefault( x => x.Login == login );
		if ( user == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Пользователь с {nameof( user.Login )} = {login} не существует" );
		}

		if ( user.SSOGuid != null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Пользователь с {nameof( user.Login )} = {login} синхронизирован с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}
}

/// <summary>
/// РАВ - Общая информация о синхронизации с ОСА.
/// </summary>
public sealed class MainAccessSSOSystem : IMainAccessSSO
{
	private readonly DbSessionProvider _dbSessionProvider;
	private DbSession? _session;
	private readonly MessageQueueSettings _messageQueueSettings;

	/// <summary>
	/// The auth session opens on first use and is then reused for the life of this object, so the
	/// constructor never touches the database.
	/// </summary>
	private DbSession Session => _session ??= _dbSessionProvider.GetAuthDbSession();

	/// <summary>
	/// Общая информация о синхронизации с ОСА.
	/// </summary>
	/// <param name="dbSessionProvider">Сессия с базой данных.</param>
	/// <param name="messageQueueSettings">Модель настроек для MessageQueue.</param>
	public MainAccessSSOSystem( DbSessionProvider dbSessionProvider, MessageQueueSettings messageQueueSettings )
	{
		_dbSessionProvider = dbSessionProvider ?? throw new ArgumentNullException( nameof( dbSessionProvider ) );
		_messageQueueSettings = messageQueueSettings ?? throw new ArgumentNullException( nameof( messageQueueSettings ) );
	}

	/// <summary>
	/// Проверить блокировку изменения типа связи в Сервере приложений при синхронизации ОСА на уровне базы данных.
	/// </summary>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByDatabase()
	{
		// Only the first row the property query returns is used.
		var syncSSO = DbLoodsmanSession
			.COMM_GetDbPropertySSOSync( this.Session, Result.List<DtoCOMM_GetDbPropertySSOSync> )
			.FirstOrDefault();

		// A database without the property fails the check instead of passing.
		if ( syncSSO == null )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Не удалось найти свойтво \"Синхронизировать с ОСА\" в базе данных \"{this.Session.DatabaseName}\"" );
		}

		// A value that is not an integer also fails, so a bad setting blocks the change.
		if ( !Int32.TryParse( syncSSO._PARAMVALUE, out Int32 value ) )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Свойтво \"Синхронизировать с ОСА\" в базе данных \"{this.Session.DatabaseName}\" должно быть целым числом" );
		}

		// Only exactly 1 means sync mode; 0, 2 or -1 all pass.
		if ( value == 1 )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"База данных \"{this.Session.DatabaseName}\" находится в режиме синхронизации с ОСА" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}

	/// <summary>
	/// Проверить блокировку изменения типа связи в Сервере приложений при синхронизации ОСА на уровне Сервера приложений.
	/// </summary>
	public CSharpFunctionalExtensions.Result CheckDoNotSyncSSOByAppServer()
	{
		// While sync is off for the whole server, every database passes without consulting the
		// database list.
		if ( !this._messageQueueSettings.SyncSSO.IsActive )
			return CSharpFunctionalExtensions.Result.Success();

		// The database is matched by exact name against the session's database; only the first
		// matching entry counts.
		var syncDatabase = this._messageQueueSettings.SyncSSO.SyncDatabases.FirstOrDefault( x => x.DatabaseName == this.Session.DatabaseName );
		// The pattern is false for null, so a database that is not listed passes, as does one
		// listed but inactive.
		if ( syncDatabase is
			 {
				 IsActive: true
			 } )
		{
			return CSharpFunctionalExtensions.Result.Failure( $"Сервер приложений находится в режиме синхронизации с ОСА. База данных \"{this.Session.DatabaseName}\"" );
		}

		return CSharpFunctionalExtensions.Result.Success();
	}
}
