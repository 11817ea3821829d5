/*
 * Declares the WCF operations for subscriptions to object versions and for the resulting
 * notifications. A version can be subscribed alone, returning object, or in a batch of ids,
 * returning a TableResult; event codes travel as one string. Notifications are read per delivery
 * type and can be cleared while reading or separately.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface ISubscriptionContract
    {
		[OperationContract]
		TableResult GetSubscribes(int inIdVersion, bool boOnlyStandart);

		[OperationContract]
		TableResult GetSubscribedObjects(bool boOnlyStandart);

		[OperationContract]
		object Subscribe(int inIdVersion, int inDeliveryType, string stEventCodes);

		[OperationContract]
		TableResult SubscribeObjects(int[] ids, int deliveryType, string events);

		/// <summary>
		/// With boClearNotifies set, reading and clearing happen in one call instead of a following
		/// ClearNotifies.
		/// </summary>
		[OperationContract]
		TableResult GetNotifies(int inDeliveryType, bool boClearNotifies);

		[OperationContract]
		void ClearNotifies(int inDeliveryType);

		[OperationContract]
		void ClearSubscription(int inIdVersion);
	}
}
