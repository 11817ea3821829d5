/*
 * Error kinds in SSO response messages, numbered 1 to 5 with no zero member.
 */
using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.DTO
{
    public enum ResponseMessageTypes
    {
        CriticalError = 1,
        DeserializingMessageBodyError = 2,
        ValidationDataError = 3,
        ProcessingDataError = 4,
        MismatchSyncVersionsError = 5,
    }
}
