namespace Welletec.Plm.AppServer.WebApi;

/// <summary>
/// Names the assembly that holds the web API's contracts and controllers: typeof(AssemblyReference).Assembly.
/// </summary>
public static class AssemblyReference
{
}
