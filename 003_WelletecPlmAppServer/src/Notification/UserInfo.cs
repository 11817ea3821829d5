namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// A user as a notification names them: login, full name, mail address and GUID (the agent's address).
    /// </summary>
    public class UserInfo
    {
        public UserInfo(string name, string fullName, string mail, string guid)
        {
            Name = name;
            FullName = fullName;
            Mail = mail;
            Guid = guid;
        }

        public string Name { get; }

        public string FullName { get; }

        public string Mail { get; }

        public string Guid { get; }
    }
}
