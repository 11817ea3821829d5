using System;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common
{
	// в ИБД НЕ объект БД агрегата(не сущности), а по сути проекция данных из ИБД для возможности использовать библиотеку CSharpFunctionalExtensions
	internal interface IEntityProxy<out TEntity, TId>
		where TEntity : Entity<TId>
		where TId : IComparable<TId>
	{
		/// <summary>
		/// TEntity is covariant (out), so a proxy of a derived entity can be used where a proxy of
		/// its base entity type is expected.
		/// </summary>
		TEntity Subject { get; }
	}
}
