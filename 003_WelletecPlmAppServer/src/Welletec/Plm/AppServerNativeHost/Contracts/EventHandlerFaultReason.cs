/*
 * Reasons an event handler run can fail: error, timeout or aborted execution.
 */
namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    public enum EventHandlerFaultReason
    {
        Error,
        Timeout,
        AbortExecution
    }
}
