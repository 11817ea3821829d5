/*
 * Builds a note's subscriber notifications from seeded rows with NoteNotifyDataProvider and
 * NoteNotifyGenerator. The provider reads the note, turns its subscribers into recipients through
 * the notify settings and ignore list, and gives user info for each recipient. The generator makes
 * XML messages from these settings, and the assertions read them as the agent message first and
 * the mail message second.
 */
using System.Xml.Linq;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Tests.AppServerData;
using Xunit;

namespace Welletec.Plm.Tests.Notifications;

public class NoteNotifyTests
{
   [Fact]
   public void NoteSubscribersWhomTheSettingsLetThroughGetTheAgentAndTheMailMessage()
   {
      using var database = new AppServerDatabase();
      // User 3 is both a subscriber and listed in ignore_users under the same code as the
      // subscriber setting. The note's text is 150 characters long.
      database.Execute("insert into md_types.users (id, name, fullname, mail, guid) values (1, 'ivanov', 'Иван Иванов', 'ivanov@example.org', 'G-1'), " +
         "(2, 'petrov', null, 'petrov@example.org', 'G-2'), (3, 'sidorov', null, '', 'G-3');" +
         "insert into md_notify.settings (code, subscriber) values (40, true); insert into md_notify.ignore_users (code, id_user, subscriber) values (40, 3, true);" +
         $"insert into dt_notes.notes (id, object_type, id_object, id_user, text, notify_subscribers) values (5, 7, 42, 1, '{new string('з', 150)}', true);" +
         "insert into dt_notes.subscribers values (5, 2), (5, 3)");
      using var db = AppServerDataTests.OpenDb(database.Name);
      db.UserCredential = new DbUserCredential { UserId = 1 };
      var provider = new NoteNotifyDataProvider(db);
      var note = provider.GetNote(5);

      // Only user 2 remains: user 3 is dropped by the ignore row, and the note's author is not a
      // subscriber.
      var recipients = provider.InitRecipientList(WFNotifyCode.NoteCreated, provider.GetNoteSubscribers(5));
      // Only users that are recipients are kept, and each is reloaded with GetUserInfo to get full
      // data.
      var users = provider.GetUserList().Where(u => recipients.Any(r => r._USER_ID == u._ID))
         .Select(u => provider.GetUserInfo(u._NAME)).ToList();
      var settings = new NoteNotifyGeneratorSettings { DbNote = note, Topic = "Новое замечание", Message = note._TEXT, ObjectName = "Вал",
         NoteObjectLink = UrlHolder.GetObjectLink(database.Name, 42), Recipients = users };
      var messages = new NoteNotifyGenerator(provider).GetNotify(WFNotifyCode.NoteCreated, settings).Select(XDocument.Parse).ToList();

      // The first string of the agent message is the author's full name followed by the login in
      // parentheses.
      Assert.Equal((4, 2, "Иван Иванов (ivanov)"), (recipients.Single()._ROLE, recipients.Single()._USER_ID, messages[0].Descendants("string").First().Value));
      Assert.Equal(["MNS_NoteCreated", "MNS_NoteCreated"], messages.Select(m => m.Root!.Element("info")!.Element("notiname")!.Value));
      Assert.Equal("G-2", messages[0].Descendants("recipientguid").Single().Value);
      // The 150-character note text comes back 103 characters long in the agent message.
      Assert.Equal(103, messages[0].Descendants("text").Single().Value.Length);
      Assert.Equal("petrov@example.org", messages[1].Descendants("recipient").Single().Value);
      Assert.Equal($"loodsman://{database.Name}/note/5", messages[1].Descendants("command").Single().Attribute("action")!.Value);
      // The seed sets no close date, and the note reads it as 30 December 1899, the OLE Automation
      // zero date.
      Assert.Equal(new DateTime(1899, 12, 30), note._DATE_CLOSED);

      // Without subscribers' notification, nothing is built.
      note._NOTIFY_SUBSCRIBERS = false;
      Assert.Empty(new NoteNotifyGenerator(provider).GetNotify(WFNotifyCode.NoteCreated, settings));
   }
}
