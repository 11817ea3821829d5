/*
 * Builds the notification payloads for a note event as XML strings. GetNotify copies the sender,
 * database name and note link from the data provider into the caller's settings. It then renders
 * one document for the agent, addressed by recipient GUIDs, and one for mail, addressed by mail
 * addresses. Both documents share the same info header: event name from NotifyNames, generation
 * time, dialog label, subject and the fixed sender. They differ only in their content block.
 */
using Welletec.Plm.AppServer.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welletec.Plm.AppServer.Notification
{
    class NoteNotifyGenerator
    {
        private readonly INoteNotifyDataProvider _provider;
        /// <summary>
        /// Maps each note event to its message name. GetNotifyName indexes this map directly, so a
        /// code missing here makes both renderers throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<WFNotifyCode, string> NotifyNames = new Dictionary<WFNotifyCode, string>
        {
            { WFNotifyCode.NoteCreated, "MNS_NoteCreated" },
            { WFNotifyCode.NoteStateChanged, "MNS_ChangeStateNote" },
            { WFNotifyCode.NoteModified, "MNS_NoteModified" },
            { WFNotifyCode.NoteResponded, "MNS_RespondedNote" },
            { WFNotifyCode.NoteClosed, "MNS_NoteClosed" },
            { WFNotifyCode.NoteDeleted, "MNS_NoteDeleted" }
        };
        private static readonly string FromLoodsman = "ЛОЦМАН:PLM";
        private static readonly string CommonDialogLabel = @"Loodsman_Notification_System_Dialog_Note";

        public NoteNotifyGenerator(INoteNotifyDataProvider provider)
        {
            this._provider = provider;
        }

        /// <summary>
        /// Joins the common label, the Base64 form of the database name, the object type and the
        /// object id with dashes. For type 5 and id 42 the result ends in "-5-42", so notes on the
        /// same object in the same database share one label.
        /// </summary>
        private static string GetDialogLabel(string dbName, int typeObject, int idObject)
        {
            return String.Format("{0}-{1}-{2}-{3}", CommonDialogLabel, ConvertEx.Base64Encode(dbName), typeObject, idObject);
        }

        private static string GetNotifyName(WFNotifyCode code)
        {
            return NotifyNames[code];
        }

        /// <summary>
        /// Cuts text longer than maxChars and appends the postfix. A 150-character message with
        /// maxChars 100 becomes its first 100 characters plus "...", 103 in all. Null, blank or
        /// short input comes back unchanged, and a maxChars of zero or less throws.
        /// </summary>
        static string TruncateLongString(string inputString, int maxChars, string postfix = "...")
        {
            if (maxChars <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxChars));
            }
            else if (string.IsNullOrWhiteSpace(inputString) || inputString.Length <= maxChars)
            {
                return inputString;
            }
            else
            {
                return inputString.Substring(0, maxChars) + postfix;
            }
        }

        /// <summary>
        /// Produces nothing unless the note's subscriber-notification flag is set and at least one
        /// recipient is given. In that case it writes DbName, Sender and NoteLink into the passed
        /// settings object, so the caller sees them changed. It returns the agent XML first and the
        /// mail XML second.
        /// </summary>
        public List<string> GetNotify(WFNotifyCode code, NoteNotifyGeneratorSettings setting)
        {
            var note = setting.DbNote;
            if (note._NOTIFY_SUBSCRIBERS && setting.Recipients.Any())
            {
                setting.DbName = this._provider.DbName;
                setting.Sender = this._provider.CurrentUserInfo;
                setting.NoteLink = this._provider.GetNoteLink(setting.DbNote._ID_NOTE);
                return new List<string> {
                    GetNoteNotificationForAgent(code, setting),
                    GetNoteNotificationForMail(code, setting)
                };
            }
            return new List<string>();
        }

        /// <summary>
        /// Prefers the full name with the login in parentheses, for example "Full Name (user1)".
        /// With a null or empty full name, only the login is returned.
        /// </summary>
        private static string GetUserName(string name, string fullname)
        {
            if (!string.IsNullOrEmpty(fullname))
            {
                return fullname + " (" + name + ")";
            }
            return name;
        }

        private static string GetUserName(UserInfo user)
        {
            return GetUserName(user.Name, user.FullName);
        }

        /// <summary>
        /// Agent payload: recipients are listed by GUID, the content action is the note link, and
        /// the message is shortened to 100 characters.
        /// </summary>
        private static string GetNoteNotificationForAgent(WFNotifyCode code, NoteNotifyGeneratorSettings setting)
        {
            var doc = new XDocument();

            var root = new XElement("root");
            doc.Add(root);

            var info = new XElement("info");
            root.Add(info);

            info.Add(new XElement("notiname", GetNotifyName(code)));
            info.Add(new XElement("generatetime", DateTime.Now.ToString()));
            info.Add(new XElement("dialoglabel", GetDialogLabel(setting.DbName, setting.DbNote._OBJECT_TYPE, setting.DbNote._ID_OBJECT)));
            info.Add(new XElement("subject", setting.Topic));
            info.Add(new XElement("from", FromLoodsman));

            var to = new XElement("to");
            info.Add(to);

            foreach (var item in setting.Recipients)
            {
                // Recipients without a GUID are skipped, so the to element can end up empty.
                if (!string.IsNullOrEmpty(item.Guid))
                {
                    to.Add(new XElement("recipientguid", item.Guid));
                }
            }

            // Header is the caption when set, otherwise Topic is used. A null note link becomes an
            // empty action.
            var content = new XElement("content",
                new XAttribute("caption", setting.Header ?? setting.Topic),
                new XAttribute("date", DateTime.Now),
                new XAttribute("action", setting.NoteLink ?? ""));
            root.Add(content);

            var blockAuthor = new XElement("block", new XAttribute("caption", "От:"), new XAttribute("tag", "AUTHOR_BLOCK"));
            content.Add(blockAuthor);

            blockAuthor.Add(new XElement("string",
                GetUserName(setting.Sender),
                new XAttribute("action", UrlHolder.GetMailToURL(setting.Sender.Mail))));

            var blockObjLink = new XElement("block", new XAttribute("caption", "К объекту:"), new XAttribute("tag", "OBJECT_BLOCK"));
            content.Add(blockObjLink);

            blockObjLink.Add(new XElement("string", setting.ObjectName, new XAttribute("action", setting.NoteObjectLink)));

            string shortMessage = TruncateLongString(setting.Message, 100, "...");
            var blockBody = new XElement("block", new XAttribute("caption", "Текст:"), new XAttribute("tag", "MESSAGE_BLOCK"));
            content.Add(blockBody);

            blockBody.Add(new XElement("text", shortMessage));

            // XDocument.ToString omits the XML declaration, so it is prepended by hand.
            return "<?xml version=\"1.0\"?>" + doc.ToString();
        }

        /// <summary>
        /// Mail payload: recipients are listed by mail address. The content is one block holding
        /// the sender, the attached object, the full message and a command that opens the note.
        /// </summary>
        private static string GetNoteNotificationForMail(WFNotifyCode code, NoteNotifyGeneratorSettings setting)
        {
            var doc = new XDocument();

            var root = new XElement("root");
            doc.Add(root);

            var info = new XElement("info");
            root.Add(info);

            info.Add(new XElement("notiname", GetNotifyName(code)));
            info.Add(new XElement("generatetime", DateTime.Now.ToString()));
            info.Add(new XElement("dialoglabel", GetDialogLabel(setting.DbName, setting.DbNote._OBJECT_TYPE, setting.DbNote._ID_OBJECT)));
            info.Add(new XElement("subject", setting.Topic));
            info.Add(new XElement("from", FromLoodsman));

            var to = new XElement("to");
            info.Add(to);

            foreach (var item in setting.Recipients)
            {
                // Recipients without a mail address are skipped.
                if (!string.IsNullOrEmpty(item.Mail))
                {
                    to.Add(new XElement("recipient", item.Mail));
                }
            }

            var content = new XElement("content");
            content.Add(new XAttribute("caption", setting.Header ?? setting.Topic));
            root.Add(content);

            var block = new XElement("block");
            block.Add(new XAttribute("caption", "Замечание"));
            content.Add(block);

            var rec = new XElement("string", GetUserName(setting.Sender));
            rec.Add(new XAttribute("type", 0));
            rec.Add(new XAttribute("caption", "От"));
            rec.Add(new XAttribute("action", UrlHolder.GetMailToURL(setting.Sender.Mail)));
            block.Add(rec);

            var rec4 = new XElement("string", setting.ObjectName);
            rec4.Add(new XAttribute("type", 0));
            rec4.Add(new XAttribute("caption", "Прикреплен"));
            rec4.Add(new XAttribute("action", setting.NoteObjectLink));
            block.Add(rec4);

            // Unlike the agent payload, the message goes in untruncated.
            var rec3 = new XElement("string", setting.Message);
            rec3.Add(new XAttribute("type", 1));
            rec3.Add(new XAttribute("caption", "Содержание"));
            block.Add(rec3);

            var act = new XElement("command", "Перейти к замечанию");
            act.Add(new XAttribute("action", setting.NoteLink));
            block.Add(act);

            return "<?xml version=\"1.0\"?>" + doc.ToString();
        }
    }
}
