/*
 * Holds an error as a required numeric code paired with a message.
 */
namespace Welletec.Plm.AppServer.Audit.Model.Common;

internal sealed class PdmError{
    public required int Code { get; init; }

    public required string Message { get; init; }
}
