namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary> A change the SSO service asks for; handled by its ICommandHandler. </summary>
    public interface ICommand
    {
    }
}
