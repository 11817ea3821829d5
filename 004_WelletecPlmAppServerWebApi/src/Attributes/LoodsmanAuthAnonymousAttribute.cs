namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// The endpoint (or every endpoint of the controller) is served without the server's own authentication.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class LoodsmanAuthAnonymousAttribute : Attribute
    {
    }
}
