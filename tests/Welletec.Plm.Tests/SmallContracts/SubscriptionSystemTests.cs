/*
 * Seeds two users, two versions and four notices, then acts as user 1 through
 * ISubscriptionContract. It subscribes to events of versions per delivery type with a
 * comma-separated list of event codes, reads the subscriptions in a merged and a raw shape, and
 * lists the subscribed versions. It then clears subscriptions and reads and clears notices. A last
 * call as user 2 shows that his notice is untouched.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Subscription;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.SmallContracts;

/// <summary> The user's subscriptions to events of versions and his notices, through the program's ISubscriptionContract. </summary>
public sealed class SubscriptionSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void SubscriptionsByDeliveryTypeAndTheNoticesOfOneType()
   {
      // User 1 has two delivery-0 notices, on versions 21 and 22, and one delivery-1 notice on 21,
      // all raised by user 2. User 2 has one delivery-0 notice.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov'), (2, 2, 'petrov');
         insert into dt_objects.versions (id, type_name, product, version, state) values (21, 'Деталь', 'ВТ-201', '1', 'В работе'), (22, 'Деталь', 'ВТ-202', '1', null);
         insert into dt_notify.notifies (id_version, id_user, event_code, event_owner_id, delivery_type) values
            (21, 1, 3, 2, 0), (22, 1, 5, 2, 0), (21, 1, 3, 2, 1), (21, 2, 3, 1, 0)
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<ISubscriptionContract>();
         // The result is the number of event codes subscribed: "3,5" gives 2.
         Assert.Equal(2, (int)system.Subscribe(21, 0, "3,5"));
         Assert.Equal(1, (int)system.Subscribe(21, 1, "3"));
         // Delivery type 7 is stored as given and comes back from the raw read below.
         Assert.Equal(1, (int)system.Subscribe(22, 7, "4"));

         // With true, one row per event code merges the delivery types into flags. Event 3 has
         // types 0 and 1, giving (1, 1); event 5 has only type 0, giving Email 0 and NetSend 1. So
         // type 0 sets NetSend and type 1 sets Email.
         var standard = system.GetSubscribes(21, true).ReadToEnumerable<GetSubscribesOutputDto>();
         Assert.Equal(new[] { (3, 1, 1), (5, 0, 1) }, standard.Select(s => (s.EventCode, s.Email, s.NetSend)));
         Assert.Equal(new[] { (4, 7) }, system.GetSubscribes(22, false).ReadToEnumerable<ObjectSubscribeOutputDto>().Select(s => (s.EventCode, s.DeliveryType)));
         // true lists only version 21; false also lists 22, whose only subscription uses delivery
         // type 7.
         Assert.Equal(new[] { 21 }, system.GetSubscribedObjects(true).ReadToEnumerable<GetSubscribedObjectsOutputDto>().Select(o => o.VersionId));
         Assert.Equal(new[] { 21, 22 }, system.GetSubscribedObjects(false).ReadToEnumerable<GetSubscribedObjectsOutputDto>().Select(o => o.VersionId));

         // An empty code list removes the delivery-0 subscriptions of version 21. The delivery-1
         // subscription of event 3 stays, which the read below shows as Email 1 and NetSend 0.
         system.Subscribe(21, 0, "");
         system.ClearSubscription(22);
         Assert.Equal(new[] { (3, 1, 0) }, system.GetSubscribes(21, true).ReadToEnumerable<GetSubscribesOutputDto>().Select(s => (s.EventCode, s.Email, s.NetSend)));
         Assert.Equal(new[] { 21 }, system.GetSubscribedObjects(false).ReadToEnumerable<GetSubscribedObjectsOutputDto>().Select(o => o.VersionId));

         // Owner is the login of the notice's event owner. VersionId and EventCode are nullable in
         // the DTO, hence the ?? 0.
         var notices = system.GetNotifies(0, true).ReadToEnumerable<GetNotifiesOutputDto>().ToList();
         Assert.Equal(new[] { (21, 3, "petrov"), (22, 5, "petrov") }, notices.Select(n => (n.VersionId ?? 0, n.EventCode ?? 0, n.Owner)));
         // This read comes right after the read with true for the same delivery type and returns
         // nothing. User 2's read with false at the end still returns his one notice.
         Assert.Empty(system.GetNotifies(0, false).ReadToEnumerable<GetNotifiesOutputDto>());
         Assert.Single(system.GetNotifies(1, false).ReadToEnumerable<GetNotifiesOutputDto>());
         system.ClearNotifies(1);
         Assert.Empty(system.GetNotifies(1, false).ReadToEnumerable<GetNotifiesOutputDto>());
         return 0;
      });
      // Another user's notices stay his.
      Assert.Equal(1, fixture.Call(2, sp => sp.GetRequiredService<ISubscriptionContract>().GetNotifies(0, false).ReadToEnumerable<GetNotifiesOutputDto>().Count()));
   }
}
