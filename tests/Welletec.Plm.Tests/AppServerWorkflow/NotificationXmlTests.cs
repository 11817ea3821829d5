/*
 * Checks the XML notice that NotifyXmlGenerator builds from each notify row. The notice name comes
 * from the event code, and the dialog label ends with the type id and version id. The notice also
 * holds the recipient GUID and content blocks whose strings link to the object and to the event
 * owner's mail. The second row has no owner full name or mail, which shows the fallback to the
 * plain login with no action.
 */
using System.Xml.Linq;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Notification;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class NotificationXmlTests
{
   [Fact]
   public void NoticesAreBuiltForEachNotify()
   {
      var notifies = new[]
      {
         new DtoDA_GetNotifies
         {
            _ID_VERSION = 42, _TYPE = "Деталь", _PRODUCT = "Вал", _VERSION = "2", _STATE = "Утвержден", _TYPE_ID = 7,
            _USER_GUID = "U-1", _EVENTCODE = 3, _EVENTDATE = new DateTime(2026, 3, 6, 10, 0, 0),
            _EVENTOWNER = "petrov", _EVENTOWNER_FULLNAME = "Петр Петров", _EVENTOWNER_MAIL = "petrov@example.org"
         },
         new DtoDA_GetNotifies { _ID_VERSION = 43, _TYPE = "Сборка", _PRODUCT = "Узел", _USER_GUID = "U-2", _EVENTOWNER = "ivanov" }
      };

      // Each row becomes its own document, and the database name contains a space so the escaping
      // in the object link can be checked.
      var docs = notifies.Select(x => XDocument.Parse(NotifyXmlGenerator.GetMainSystemNoticeXml(x, "plm db"))).ToList();

      var info = docs[0].Root!.Element("info")!;
      // The notice name is MNS_Event followed by the event code, here 3.
      Assert.Equal("MNS_Event3", info.Element("notiname")!.Value);
      Assert.Equal("Loodsman_Notification_System_Dialog_Object-cGxtIGRi-7-42", info.Element("dialoglabel")!.Value);
      Assert.Equal("U-1", info.Element("to")!.Element("recipientguid")!.Value);
      var strings = docs[0].Root!.Element("content")!.Elements("block").SelectMany(b => b.Elements("string")).ToList();
      // The object line joins type, product and version, and the owner line puts the login in
      // brackets after the full name.
      Assert.Equal(["Деталь Вал 2", "Утвержден", "Петр Петров (petrov)"], strings.Select(s => s.Value));
      // The space in the database name is percent-encoded in the object link.
      Assert.Equal("loodsman://plm%20db/object/42", strings[0].Attribute("action")!.Value);
      Assert.Equal("mailto:petrov@example.org", strings[2].Attribute("action")!.Value);
      // Without a full name or mail, the owner line is just the login and has no mailto action.
      Assert.Equal("ivanov", docs[1].Root!.Element("content")!.Elements("block").Last().Element("string")!.Value);
      Assert.Null(docs[1].Root!.Element("content")!.Elements("block").Last().Element("string")!.Attribute("action"));
   }
}
