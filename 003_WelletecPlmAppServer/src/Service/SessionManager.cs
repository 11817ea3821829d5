using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// The client sessions of the server, by id.
   /// </summary>
   public class SessionManager
   {
      private readonly ConcurrentDictionary<string, ClientSession> _sessions = new();

      public long SessionCount => _sessions.Count;

      /// <summary>
      /// The session with the id, made on its first call; its last call time is now.
      /// </summary>
      public ClientSession GetSessionAndUpdateTime(string id, string clientAddress, string clientId)
      {
         var session = _sessions.GetOrAdd(id, x => new ClientSession(x));
         session.UpdateTime(clientAddress, clientId);
         return session;
      }

      public ClientSession GetSession(string id)
      {
         return _sessions.TryGetValue(id, out var session) ? session : null;
      }

      public IEnumerable<ClientSession> GetAllSessions() => _sessions.Values;

      /// <summary>
      /// The session is still held here and has not been deactivated.
      /// </summary>
      public bool IsSessionActive(ClientSession session)
      {
         return session != null && session.IsActive && _sessions.TryGetValue(session.Id, out var held) && held == session;
      }
   }
}
