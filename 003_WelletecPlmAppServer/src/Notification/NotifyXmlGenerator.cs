/*
 * Turns a database notice row or a user replacement into an XML message string for the
 * notification server. Each entry method picks a subject, fills a content element with captioned
 * blocks built by Block and String, and passes it to Document. Document wraps the content with the
 * info header and the recipient GUIDs, then prepends the XML declaration. The dialog label each
 * caller builds decides which messages are threaded together. The class keeps no state between
 * calls beyond its constant texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Builds the XML messages of the main system for the notification server, in the layout of the note
    /// notifications: root/info (name, time, dialog label, subject, sender, recipients) and root/content with
    /// captioned blocks of strings.
    /// </summary>
    public static class NotifyXmlGenerator
    {
        /// <summary> Notices about a user replacement. </summary>
        public enum NotifyCode
        {
            /// <summary>
            /// The numeric values are not read here; GetReplacementSystemNoticeXml writes the
            /// member name, so ReplacementCreated becomes the notification name
            /// MNS_ReplacementCreated.
            /// </summary>
            ReplacementCreated = 1,
            ReplacementDeleted = 2
        }

        /// <summary>
        /// Written as the sender of every message that Document builds.
        /// </summary>
        private const string FromLoodsman = "ЛОЦМАН:PLM";
        /// <summary>
        /// Prefixes of the dialog labels: the object label is followed by the encoded database
        /// name, the type id and the version id, and the replacement label by the two user GUIDs.
        /// </summary>
        private const string ObjectDialogLabel = "Loodsman_Notification_System_Dialog_Object";
        private const string ReplacementDialogLabel = "Loodsman_Notification_System_Dialog_Replacement";

        /// <summary>
        /// A notice to one subscriber about an event on an object version: the object, its state, who caused
        /// the event and when. Notices about the same object share the dialog label.
        /// </summary>
        internal static string GetMainSystemNoticeXml(DtoDA_GetNotifies notify, string dbName)
        {
            // Trim removes the blanks left by empty outer parts: an empty type and version around
            // product "P1" give " P1 ", which trims to "P1"; an empty middle part still leaves a
            // double space.
            var objectName = $"{notify._TYPE} {notify._PRODUCT} {notify._VERSION}".Trim();
            var subject = $"Событие {notify._EVENTCODE}: {objectName}";
            // The round-trip "O" format writes the event date as ISO 8601 with fractional seconds;
            // the action of the whole content opens the object version, the same link as the
            // object string.
            var content = new XElement("content", new XAttribute("caption", subject),
                new XAttribute("date", notify._EVENTDATE.ToString("O")),
                new XAttribute("action", UrlHolder.GetObjectLink(dbName, notify._ID_VERSION)));
            content.Add(Block("Объект", "OBJECT_BLOCK",
                String(objectName, UrlHolder.GetObjectLink(dbName, notify._ID_VERSION)),
                String(notify._STATE, null)));
            // A missing mail gives an empty link from GetMailToURL, which String leaves off.
            content.Add(Block("Инициатор:", "AUTHOR_BLOCK",
                String(UserName(notify._EVENTOWNER, notify._EVENTOWNER_FULLNAME), UrlHolder.GetMailToURL(notify._EVENTOWNER_MAIL))));

            // The label joins the encoded database name with the type and version ids, so notices
            // about one version in one database share a dialog across event codes; an empty
            // subscriber GUID is dropped by Document, which leaves no recipient.
            return Document("MNS_Event" + notify._EVENTCODE,
                $"{ObjectDialogLabel}-{ConvertEx.Base64Encode(dbName)}-{notify._TYPE_ID}-{notify._ID_VERSION}",
                subject, [notify._USER_GUID], content);
        }

        /// <summary>
        /// A notice to the replaced and the replacing user about a replacement and what it hands over.
        /// Empty lists make no block.
        /// </summary>
        public static string GetReplacementSystemNoticeXml(NotifyCode notifyCode, UserInfo currentUser, UserInfo userFrom,
            UserInfo userTo, List<string> positions, List<string> roles, List<(string, int)> privileges,
            List<string> checkOuts, List<string> suprTasks, List<string> bprocs, List<string> wfTasks)
        {
            // Any code other than ReplacementCreated is treated as a removal.
            var subject = notifyCode == NotifyCode.ReplacementCreated
                ? $"Назначено замещение: {UserName(userFrom)} → {UserName(userTo)}"
                : $"Снято замещение: {UserName(userFrom)} → {UserName(userTo)}";
            var content = new XElement("content", new XAttribute("caption", subject));
            // currentUser, userFrom and userTo are dereferenced here and below, so none of them
            // may be null.
            content.Add(Block("Замещение", "REPLACEMENT_BLOCK",
                String(UserName(currentUser), UrlHolder.GetMailToURL(currentUser.Mail), "Назначил"),
                String(UserName(userFrom), UrlHolder.GetMailToURL(userFrom.Mail), "Замещаемый"),
                String(UserName(userTo), UrlHolder.GetMailToURL(userTo.Mail), "Замещающий")));
            // Each list becomes a block only when it has items, and the blocks follow this fixed
            // order.
            AddList(content, "Должности", positions);
            AddList(content, "Роли", roles);
            // Only the privilege names are shown, and the integer of each pair is dropped; a null
            // list stays null through ?., so AddList adds nothing.
            AddList(content, "Полномочия", privileges?.Select(x => x.Item1).ToList());
            AddList(content, "Объекты на редактировании", checkOuts);
            AddList(content, "Задания на исполнение", suprTasks);
            AddList(content, "Бизнес-процессы", bprocs);
            AddList(content, "Задания согласования", wfTasks);

            // The name is "MNS_" plus the enum member name. The label holds no database name, so
            // replacements between the same two users share a dialog in any database. Each of the
            // two users that has a GUID becomes a recipient.
            return Document("MNS_" + notifyCode, $"{ReplacementDialogLabel}-{userFrom.Guid}-{userTo.Guid}", subject,
                [userFrom.Guid, userTo.Guid], content);
        }

        private static string Document(string name, string dialogLabel, string subject, IEnumerable<string> recipients,
            XElement content)
        {
            // Null or empty GUIDs are skipped, so the to element may end up empty.
            var to = new XElement("to", recipients.Where(x => !string.IsNullOrEmpty(x))
                .Select(x => new XElement("recipientguid", x)));
            // generatetime uses DateTime.Now in the current culture's default format, unlike the
            // round-trip date of the object notice.
            var info = new XElement("info",
                new XElement("notiname", name),
                new XElement("generatetime", DateTime.Now.ToString()),
                new XElement("dialoglabel", dialogLabel),
                new XElement("subject", subject),
                new XElement("from", FromLoodsman),
                to);
            // XDocument.ToString writes no declaration, so the declaration is prepended as text.
            return "<?xml version=\"1.0\"?>" + new XDocument(new XElement("root", info, content));
        }

        private static void AddList(XElement content, string caption, List<string> items)
        {
            // Matches only a non-null list with at least one item.
            if (items is { Count: > 0 })
                content.Add(Block(caption, null, items.Select(x => String(x, null)).ToArray()));
        }

        private static XElement Block(string caption, string tag, params XElement[] strings)
        {
            // The caption comes first; a tag is added only for the fixed blocks, so list blocks
            // have none.
            var block = new XElement("block", new XAttribute("caption", caption), strings);
            if (tag != null)
                block.Add(new XAttribute("tag", tag));
            return block;
        }

        private static XElement String(string value, string action, string caption = null)
        {
            // A null value becomes an empty element rather than a missing one.
            var element = new XElement("string", value ?? string.Empty);
            if (caption != null)
                element.Add(new XAttribute("caption", caption));
            // For a user without mail, GetMailToURL returns an empty string, so no action
            // attribute is written.
            if (!string.IsNullOrEmpty(action))
                element.Add(new XAttribute("action", action));
            return element;
        }

        /// <summary>
        /// Reads Name and FullName, so the user must not be null.
        /// </summary>
        private static string UserName(UserInfo user) => UserName(user.Name, user.FullName);

        /// <summary>
        /// For example, login "user1" with full name "Full Name" gives "Full Name (user1)", and an
        /// empty full name gives "user1".
        /// </summary>
        private static string UserName(string name, string fullName) =>
            string.IsNullOrEmpty(fullName) ? name : $"{fullName} ({name})";
    }
}
