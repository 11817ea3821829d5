/*
 * Handles a query whose declared result type matches TResult.
 */
namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public interface IQueryHandler<in TQuery, out TResult>
            where TQuery : IQuery<TResult>
    {
        TResult Handle(TQuery query);
    }
}
