using System;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// The links a notification carries: mailto for a person, and client links that open an object or a note
    /// of a database (the database name is escaped, so dashes and spaces survive).
    /// </summary>
    internal static class UrlHolder
    {
        private const string Scheme = "loodsman://";

        public static string GetMailToURL(string mail) => string.IsNullOrEmpty(mail) ? string.Empty : "mailto:" + mail;

        public static string GetObjectLink(string dbName, int idVersion) =>
            $"{Scheme}{Uri.EscapeDataString(dbName)}/object/{idVersion}";

        public static string GetNoteLink(string dbName, int idNote) =>
            $"{Scheme}{Uri.EscapeDataString(dbName)}/note/{idNote}";
    }
}
