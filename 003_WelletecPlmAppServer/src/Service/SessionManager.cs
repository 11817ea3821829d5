using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// The client sessions of the server, by id.
   /// </summary>
   public class SessionManager
   {
      private readonly ConcurrentDictionary<string, ClientSession> _sessions = new();
      private long _callCount, _callTicks;

      public long SessionCount => _sessions.Count;

      /// <summary>
      /// The mean duration of the calls served so far, in ms; 0 before the first.
      /// </summary>
      public double ApiCallDurationAvg
      {
         get
         {
            var count = Interlocked.Read(ref _callCount);
            return count == 0 ? 0 : (double)Interlocked.Read(ref _callTicks) / count / TimeSpan.TicksPerMillisecond;
         }
      }

      public void AddCallDuration(TimeSpan duration)
      {
         Interlocked.Add(ref _callTicks, duration.Ticks);
         Interlocked.Increment(ref _callCount);
      }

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
      /// The session is no longer held: it is deactivated and its database connection dropped.
      /// </summary>
      public void RemoveSession(ClientSession session)
      {
         _sessions.TryRemove(new KeyValuePair<string, ClientSession>(session.Id, session));
         session.Deactivate();
         session.Reset();
      }

      /// <summary>
      /// The session is still held here and has not been deactivated.
      /// </summary>
      public bool IsSessionActive(ClientSession session)
      {
         return session != null && session.IsActive && _sessions.TryGetValue(session.Id, out var held) && held == session;
      }
   }
}
