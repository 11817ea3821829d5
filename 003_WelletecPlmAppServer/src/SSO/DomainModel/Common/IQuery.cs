namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary> A question to the database answered by its IQueryHandler with a TResult. </summary>
    public interface IQuery<TResult>
    {
    }
}
