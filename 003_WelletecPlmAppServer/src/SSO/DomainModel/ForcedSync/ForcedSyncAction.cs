using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync
{
    /// <summary>
    /// One step of a forced synchronisation of all data: the event it stands for and its data, the DTO that
    /// event's message would carry.
    /// </summary>
    public sealed class ForcedSyncAction
    {
        public ForcedSyncAction(MQEventTypes actionType, object data)
        {
            ActionType = actionType;
            Data = data;
        }

        public MQEventTypes ActionType { get; }

        public object Data { get; }
    }
}
