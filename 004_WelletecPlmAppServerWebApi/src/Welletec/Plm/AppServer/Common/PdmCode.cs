namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// PdmException codes by name; a route item not found is 70106, as Error.ThrowStageNotFound.
    /// </summary>
    public static class PdmCode
    {
        public const int WorkFlowRouteItemNotFound = 70106;
    }
}
