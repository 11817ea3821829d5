/*
 * Builds "task came to executor" notifications with WFNotifyXmlGenerator from rows read by
 * WFNotifyDataProvider. The seed makes a route with an auditor, and a stage with one direct
 * executor and one position held by three users. It also sets up settings that notify executors
 * and subscribers but not the initiator, one ignore row, and a document version attached to the
 * stage. The generator makes one XML message per recipient; later calls name the route instead of
 * the stage.
 */
using System.Xml.Linq;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Tests.AppServerData;
using Xunit;

namespace Welletec.Plm.Tests.Notifications;

public class WFNotifyTests
{
   [Fact]
   public void ATaskEventGoesToItsExecutorsAndTheProcessAuditorsWhomTheSettingsNotifyOneMessagePerRole()
   {
      using var database = new AppServerDatabase();
      // User 4 has status 2 and holds the position; user 5 holds it too but ignores this code as
      // executor.
      database.Execute("insert into md_types.users (id, name, fullname, mail, guid, status) values (1, 'ivanov', 'Иван Иванов', 'ivanov@example.org', 'G-1', 0), " +
         "(2, 'petrov', null, 'petrov@example.org', 'G-2', 0), (3, 'sidorov', null, '', 'G-3', 0), (4, 'orlov', null, '', 'G-4', 2), (5, 'belov', null, '', 'G-5', 0);" +
         "insert into md_notify.settings (code, initiator, executor, subscriber) values (1, false, true, true);" +
         "insert into md_notify.ignore_users (code, id_user, executor) values (1, 5, true);" +
         "insert into md_types.org_units (id, type, name) values (7, 1, 'Технолог'); insert into md_types.position_users (id_position, id_user) values (7, 3), (7, 4), (7, 5);" +
         "insert into dt_wf.routes (id, name, id_owner) values (10, 'Согласование вала', 1); insert into dt_wf.auditors values (10, 2);" +
         "insert into dt_wf.stages (id, id_route, task, date_execution_plan) values (20, 10, 'Проверить чертеж', '2026-03-06 10:00');" +
         "insert into dt_wf.stage_executors (id_stage, id_user, id_role) values (20, 2, null), (20, null, 7);" +
         "insert into md_types.states (id, name) values (4, 'Утвержден'); insert into dt_objects.versions (id, type_name, product, version, state) values (42, 'Деталь', 'Вал', '2', 'Утвержден');" +
         "insert into dt_wf.stage_docs values (20, 42)");
      using var db = AppServerDataTests.OpenDb(database.Name);
      // User 1 is the credential's user and also the route's owner.
      db.UserCredential = new DbUserCredential { UserId = 1 };

      var messages = new WFNotifyXmlGenerator(new WFNotifyDataProvider(db))
         .GetNotifies(WFNotifyCode.TaskComeToExecutor, new WFNotifyGeneratorSettings { StageId = 20, Comment = "Срочно" })
         .Select(XDocument.Parse).ToList();

      // Petrov executes and audits: one message for both roles; the initiator is not notified of this event, the
      // blocked user and the one who ignores it get nothing.
      var to = messages.Select(m => string.Join(",", m.Root!.Element("info")!.Element("to")!.Elements("recipientguid").Select(x => x.Value)));
      // Two messages: user 2, who is both the direct executor and the auditor, and user 3, the one
      // position holder left.
      Assert.Equal(["G-2", "G-3"], to);
      Assert.Equal("petrov@example.org", messages[0].Root!.Element("info")!.Element("to")!.Element("recipient")!.Value);
      var content = messages[1].Root!.Element("content")!;
      Assert.Equal("Вам поступило новое задание: Согласование вала", content.Attribute("caption")!.Value);
      // The content strings in order are the comment, route name, owner, task text, planned date,
      // executor login, position name, the document line (type, product, version, then state with
      // no space), and the owner again. The date is written with DateTime.ToString, so it follows
      // the current culture.
      Assert.Equal(["Срочно", "Согласование вала", "Иван Иванов (ivanov)", "Проверить чертеж", new DateTime(2026, 3, 6, 10, 0, 0).ToString(), "petrov", "Технолог", "Деталь Вал 2Утвержден", "Иван Иванов (ivanov)"],
         content.Elements("block").SelectMany(b => b.Elements("string")).Select(x => x.Value));
      // Only the document block carries a command, tagged 3. Its action is the link to version 42
      // in this database.
      Assert.Equal(["3"], content.Descendants("command").Select(x => x.Attribute("tag")!.Value));
      Assert.Equal($"loodsman://{database.Name}/object/42", content.Elements("block").Single(b => b.Attribute("tag")!.Value == "3").Element("string")!.Attribute("action")!.Value);

      // A process event: the executors of all its tasks; an event with no subject throws.
      Assert.Equal(2, new WFNotifyXmlGenerator(new WFNotifyDataProvider(db)).GetNotifies(WFNotifyCode.TaskComeToExecutor, new WFNotifyGeneratorSettings { RouteId = 10 }).Count);
      Assert.Throws<KeyNotFoundException>(() => new WFNotifyXmlGenerator(new WFNotifyDataProvider(db)).GetNotifies(WFNotifyCode.NoteCreated, new WFNotifyGeneratorSettings { RouteId = 10 }));
   }
}
