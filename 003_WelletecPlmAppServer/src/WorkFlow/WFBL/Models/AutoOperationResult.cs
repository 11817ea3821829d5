/*
 * Carries the outcome of an automated operation as a result type and a message.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models;

public sealed class AutoOperationResult
{
    public AutoOperationResultTypes OperationResult { get; init; }

    public string Message { get; init; } = string.Empty;

    /// <summary>
    /// Builds a result with the Error type; the message defaults to an empty string.
    /// </summary>
    public static AutoOperationResult Error(string message = "")
    {
        return new AutoOperationResult
        {
            OperationResult = AutoOperationResultTypes.Error,
            Message = message
        };
    }
}
