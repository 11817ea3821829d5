/*
 * Context sent with a script request: server address, database, optional credentials and session,
 * plus user data as JSON.
 */
using System;

namespace Welletec.Plm.AppServer.Service.Events
{
    public class ScriptContext
    {
        public string ServerAddress { get; set; }
        public string Database { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
        public Guid? SessionId { get; set; }
        public string UserData { get; set; }
    }
}
