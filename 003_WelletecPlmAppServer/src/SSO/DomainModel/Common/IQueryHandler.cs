namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary>
    /// Контракт обработчика для <see cref="IQuery{TResult}"/>
    /// </summary>
    public interface IQueryHandler<TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        /// <summary>
        /// Обработать запрос
        /// </summary>
        /// <param name="query">Запрос</param>
        /// <returns>Результат</returns>
        TResult Handle(TQuery query);
    }
}
