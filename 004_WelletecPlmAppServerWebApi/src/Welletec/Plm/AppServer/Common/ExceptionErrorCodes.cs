namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// PdmException codes the workflow business logic throws, the same numbers as Error's
    /// ThrowBPNotFound (70103), ThrowStageNotFound (70106) and the failed handlers (70107).
    /// </summary>
    public enum ExceptionErrorCodes
    {
        RouteGettingInfoError = 70103,
        RouteTaskGettingInfoError = 70106,
        FinishWorkItemSetUserStageEventHandlerError = 70107
    }
}
