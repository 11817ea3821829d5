/*
 * Carries one error message in a public, writable field.
 */
namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class RuleError
{
    public string Message;

    public RuleError(string message)
    {
        Message = message;
    }
}
